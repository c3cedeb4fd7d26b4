/*
 * Carries daily-event search fields: an optional Id, a start-to-end time window, type and location
 * text, group, recorder, officer name and a Guid reference.
 */
using System;

namespace TELRETIA.Portable.DTO.DailyEvent
{
    public class DailyEventSearch
    {
        public int? Id { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string DailyEventType { get; set; }
        public string Location { get; set; }
        public int GroupId { get; set; }
        public int Recorder { get; set; }
        public string OfficerFullname { get; set; }
        public Guid ReferenceId { get; set; }
    }
}
