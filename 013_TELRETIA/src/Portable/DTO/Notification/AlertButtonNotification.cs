/*
 * An alert button notification that extends Notification. It adds a read flag, the GPS position,
 * an optional beacon and location, an optional dispatch call with its number, group and completion
 * state, and the officer's name parts.
 */
using TELRETIA.Dto;

namespace TELRETIA.Portable.DTO.Notification
{
    public class AlertButtonNotification : Notification
    {
        /// <summary>
        /// Empty constructor, so every member keeps its default value.
        /// </summary>
        public AlertButtonNotification()
        {

        }

        public bool IsRead { get; set; }

        public int AlertButtonNotificationId { get; set; }
        public GeoPosition GPSPosition { get; set; }
        public int? LocationBeaconId { get; set; }
        public int? LocationId { get; set; }
        public string Location { get; set; }
        public int? DispatchCallId { get; set; }
        public string DispatchNumber { get; set; }
        public int? DispatchCallGroupId { get; set; }
        public bool? DispatchCallIsCompleted { get; set; }
        public string OfficerFirstName { get; set; }
        public string OfficerMiddleName { get; set; }
        public string OfficerLastName { get; set; }
    }
}
