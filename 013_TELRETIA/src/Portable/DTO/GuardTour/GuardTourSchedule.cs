/*
 * A guard tour schedule, keyed by GuardTourScheduleId in column "id" and serialized as "Id". It
 * holds planned and actual start and end times, an original start date and a timezone. Its
 * recurrence is described by a frequency type, intervals, a week day, month settings, a repeat
 * order, an end date and an occurrence count. The group, area, officer ids and checkpoints hang
 * off it, along with audit and status fields, and each GuardTourScheduledCheckpoint in Checkpoints
 * has its own GuardTourScheduleId field.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO.Sync;
using SQLite;
using System;
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourScheduleTable")]
    public class GuardTourSchedule
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourScheduleTable";

        [Column("id")]
        [JsonProperty("Id")]
        public int GuardTourScheduleId { get; set; }
        /// <summary>
        /// Nullable; set only when this schedule has a parent schedule.
        /// </summary>
        public int? GuardTourScheduleParentId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The planned and actual dates are nullable, but FrequencyEndDateTime is not, so a
        /// schedule always carries some recurrence end value, even the DateTime default.
        /// </summary>
        public DateTime? StartDateTime { get; set; }
        public DateTime? OriginalStartDate { get; set; }
        public DateTime? EndDateTime { get; set; }
        public DateTime? ActualStartDateTime { get; set; }
        public DateTime? ActualEndDateTime { get; set; }
        public bool AllDayEvent { get; set; }
        public FrequencyType FrequencyType { get; set; }
        public int FrequencyInterval { get; set; }
        public FrequencyDayType FrequencyDayType { get; set; }
        public int FrequencyDayInterval { get; set; }
        public FrequencyWeekDay FrequencyWeekDay { get; set; }
        public int FrequencyMonthType { get; set; }
        public int FrequencyMonthInterval { get; set; }
        public FrequencyDayRepeatOrder FrequencyDaysRepeatOrder { get; set; }
        public DateTime FrequencyEndDateTime { get; set; }
        public int Ocurrences { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public int? AreaBeatSectorId { get; set; }
        public int Recorder { get; set; }
        public string RecorderName { get; set; }
        public DateTime RecordDate { get; set; }
        public int UpdatedBy { get; set; }
        public string Timezone { get; set; }
        public string UpdatedByName { get; set; }
        public DateTime UpdatedAt { get; set; }
        public GuardTourPatrolStatus LastKnownStatus { get; set; }
        public bool IsStatusOverriddenByManager { get; set; }
        public bool IsInactive { get; set; }
        public string Color { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsUnscheduled { get; set; }
        /// <summary>
        /// OfficerIds and Checkpoints are plain lists and stay null unless set, because there is no
        /// constructor here.
        /// </summary>
        public List<int> OfficerIds { get; set; }
        public List<GuardTourScheduledCheckpoint> Checkpoints { get; set; }
    }
}
