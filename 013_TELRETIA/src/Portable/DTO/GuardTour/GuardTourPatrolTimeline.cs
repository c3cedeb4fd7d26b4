/*
 * Flat view of one patrol timeline entry, shaped for display. It joins the activity with its
 * officer, order, incomplete reason, join state, media flag, group and acknowledged technology.
 */
using TELRETIA.Common.Enums;
using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourPatrolTimeline
    {
        public string Activity { get; set; }
        public GuardTourPatrolActivityType ActivityType { get; set; }
        public string ActivityId { get; set; }
        public DateTime? RecordDate { get; set; }
        public int Recorder { get; set; }
        public int GuardTourScheduleId { get; set; }
        public string Officer { get; set; }
        public int? Order { get; set; }
        public string IncompleteReason { get; set; }
        public bool HasIncompleteReason { get; set; }
        public bool Joined { get; set; }
        /// <summary>
        /// A single string rather than a list of the location form ids.
        /// </summary>
        public string LocationDynamicFormIds { get; set; }
        public bool HasDigitalMedia { get; set; }
        public int GroupId { get; set; }
        /// <summary>
        /// A nullable int here, while GuardTourPatrolCheckpoint stores the same-named value as a
        /// TechnologyType enum.
        /// </summary>
        public int? AcknowledgedTechnology { get; set; }
        public int? GuardTourScheduledCheckpointId { get; set; }
    }
}
