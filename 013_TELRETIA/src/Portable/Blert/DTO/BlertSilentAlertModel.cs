/*
 * Describes one silent alert: where and when it was raised, who raised it, its status and
 * category, its completion and dispatch links, and an optional beacon reading. Position values are
 * doubles here. BlertGenericAlertGridRowModel rounds Elevation and Accuracy to whole numbers when
 * it builds a grid row, and it composes its description from CreatedByProfileName and
 * CreatedByProfileId. Version starts at 1.
 */
using System;
using TELRETIA.Blert.DTO;
using TELRETIA.Blert.Enum;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Portable.Blert.DTO
{
    public class BlertSilentAlertModel : IVersionedDto
    {
        public BlertSilentAlertModel()
        {
            Version = 1;
        }

        public int ID { get; set; }
        public DictionaryModel SecurityCategory { get; set; }
        /// <summary>
        /// This is an enum here; the grid row builds its DictionaryModel status from this value.
        /// </summary>
        public MobileAlertStatus MobileAlertStatus { get; set; }
        public string DeviceID { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Elevation { get; set; }
        public double Accuracy { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime CreatedDateUTC { get; set; }
        public string CreatedByProfileName { get; set; }
        public string CreatedByProfileId { get; set; }
        public DigitalMediaManager CreatedByProfilePicDigitalMedia { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime? CompletedDateUTC { get; set; }
        public User CompletedByUser { get; set; }
        public Guid? ReportId { get; set; }
        /// <summary>
        /// Null when no dispatch call is linked; the grid row turns null into 0.
        /// </summary>
        public int? DispatchCallID { get; set; }
        public int? DispatchCallGroupID { get; set; }
        public bool DispatchCallIsCompleted { get; set; }
        public string DispatchNumber { get; set; }
        public BeaconIdentificationModel BeaconIdentification { get; set; }
        public int Version { get; protected set; }
        public GroupModel Group { get; set; }
        public bool HasProfile { get; set; }
        public bool IsSilentAlert { get; set; }
        public bool FromAlertButton { get; set; }
    }
}
