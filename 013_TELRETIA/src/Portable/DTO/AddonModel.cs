/*
 * Serializable data contract describing an addon: display details, links, license count, settings
 * as XML and JSON text, a row version used for concurrency, and the per-group settings list. No
 * constructor sets GroupSettings, so it stays null until assigned or deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELRETIA.Portable.DTO
{
    [Serializable]
    [DataContract]
    public class AddonModel
    {
        [DataMember]
        public Int32 ID { get; set; }
        [DataMember]
        public String ImagePath { get; set; }
        [DataMember]
        public Boolean IsActive { get; set; }
        [DataMember]
        public Int32 LicenseCount { get; set; }
        [DataMember]
        public String Name { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so it reads DateTime.MinValue when never set.
        /// </summary>
        [DataMember]
        public DateTime RecordDate { get; set; }
        [DataMember]
        public String Title { get; set; }
        [DataMember]
        public String URL { get; set; }
        [DataMember]
        public String AboutURL { get; set; }
        /// <summary>
        /// SettingsXML and SettingsJSON are separate strings, and nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public String SettingsXML { get; set; }
        [DataMember]
        public String SettingsJSON { get; set; }
        /// <summary>
        /// Timestamp for concurrency
        /// </summary>
        [DataMember]
        public Byte[] RowVersion { get; set; }    
        /// <summary>
        /// List of groups and their settings assigned to the given Addon
        /// </summary>
        [DataMember]
        public List<AddonGroupSettingsModel> GroupSettings { get; set; }
        [DataMember]
        public String RedisPackageInfo { get; set; }
    }
}
