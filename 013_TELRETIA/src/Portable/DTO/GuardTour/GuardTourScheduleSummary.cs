/*
 * Summary of a guard tour schedule for lists, keyed by GuardTourScheduleId and serialized as "Id".
 * It combines planned and actual times with display strings for the group, area, creator, status,
 * assigned and claiming officers, incomplete reason and the officer who completed it.
 */
using Newtonsoft.Json;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO.Sync;
using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourScheduleSummary
    {
        [JsonProperty("Id")]
        public int GuardTourScheduleId { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public DateTime? ActualStartDateTime { get; set; }
        public DateTime? ActualEndDateTime { get; set; }
        public int GroupId { get; set; }
        public int? AreaBeatSectorId { get; set; }
        /// <summary>
        /// Despite its name, this holds a GuardTourPatrolStatus value rather than a number, while
        /// Status below holds the display text.
        /// </summary>
        public GuardTourPatrolStatus GuardTourPatrolStatusId { get; set; }
        public string Group { get; set; }
        public string AreaBeatSector { get; set; }
        public string TourCreator { get; set; }
        public string Status { get; set; }
        public string AssignedOfficers { get; set; }
        public string ClaimedBy { get; set; }
        public string IncompleteReason { get; set; }
        public string CompletedBy { get; set; }
    }
}
