/*
 * Describes a registered mobile device with its platform, OS version, form factor and optional
 * community group.
 */
using System;

namespace TELRETIA.Portable.Blert.DTO
{
    public class MobileDeviceDTO
    {
        private DateTime _recordDateUTC;

        public int ID { get; set; }
        public DateTime RecordDate { get; set; }
        /// <summary>
        /// The getter marks the stored value as UTC without converting it. A value set as local or
        /// unspecified keeps its clock time but reports Kind Utc.
        /// </summary>
        public DateTime RecordDateUTC 
        {
            get
            {
                return DateTime.SpecifyKind(_recordDateUTC, DateTimeKind.Utc);
            }
            set
            {
                _recordDateUTC = value;
            }
        }
        public string DeviceID { get; set; }
        public string Platform { get; set; }
        public string OSVersion { get; set; }
        public string FormFactor { get; set; }
        public int? CommunityGroupID { get; set; }
    }
}
