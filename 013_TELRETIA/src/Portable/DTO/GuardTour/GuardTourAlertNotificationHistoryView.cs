/*
 * Flat record of one fired guard tour alert, shaped for display. It joins the alert's type and
 * title with its group, officers and schedule, the trigger, tour, event and tour start dates, and
 * the read and offline flags.
 */
using TELRETIA.Portable.Common.Enums;
using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourAlertNotificationHistoryView
    {
        public int Id { get; set; }
        public GuardTourAlertNotificationType Type { get; set; }
        public int TourType { get; set; }
        public string Title { get; set; }
        public int GroupId { get; set; }
        public string Group { get; set; }
        /// <summary>
        /// Officers is a single string, not a list of ids.
        /// </summary>
        public string Officers { get; set; }
        public DateTime TriggerDate { get; set; }
        public DateTime TourDate { get; set; }
        public DateTime EventDate { get; set; }
        public string OtherInformation { get; set; }
        public bool IsRead { get; set; }
        public DateTime TourStartedDate { get; set; }
        public int GuardTourScheduleId { get; set; }
        public bool IsOffline { get; set; }
    }
}
