/*
 * One run of a guard tour schedule, keyed by GuardTourPatrolId in column "id". It holds the run's
 * group, status id, actual and occurrence start and end times, and claim and join flags. Activity,
 * checkpoint and note records point back to it through their Reference attributes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Sync;
using SQLite;
using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourPatrolTable")]
    public class GuardTourPatrol : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourPatrolTable";

        [Column("id")]
        public int GuardTourPatrolId { get; set; }
        public int GuardTourScheduleId { get; set; }
        public int GroupId { get; set; }
        /// <summary>
        /// A byte, matching the byte key of GuardPatrolStatus.
        /// </summary>
        public byte GuardPatrolStatusId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? OccurrenceStartDate { get; set; }
        public DateTime? OccurrenceEndDate { get; set; }
        public bool Claimed { get; set; }
        public bool Joined { get; set; }
    }
}
