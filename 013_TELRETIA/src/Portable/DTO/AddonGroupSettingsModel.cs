/*
 * Serializable data contract holding one group's settings for an addon, with a soft-delete flag
 * and an optional last-update time.
 */
using System;
using System.Runtime.Serialization;

namespace TELRETIA.Portable.DTO
{
    [Serializable]
    [DataContract]
    public class AddonGroupSettingsModel
    {
        [DataMember]
        public Int32 ID { get; set; }
        [DataMember]
        public Int32 AddonId { get; set; }
        [DataMember]
        public Int32 GroupId { get; set; }        
        [DataMember]
        public String JSONSettings { get; set; }
        [DataMember]
        public Boolean IsDeleted { get; set; }
        [DataMember]
        public DateTime? LastUpdate { get; set; }
    }
}
