/*
 * One timeline entry of a patrol, tied to GuardTourPatrol by GuardTourPatrolId and typed by
 * ActivityType. It can also point at a status, checkpoint, note, media item or report.
 */
using System;
using TELRETIA.Common.Enums;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Sync;
using SQLite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourPatrolActivityTable")]
    public class GuardTourPatrolActivity : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourPatrolActivityTable";

        [Column("id")]
        public int GuardTourPatrolActivityId { get; set; }

        [Reference(typeof(GuardTourPatrol), nameof(GuardTourPatrol.GuardTourPatrolId))]
        public int GuardTourPatrolId { get; set; }
        /// <summary>
        /// Each of these links is nullable, so an entry can carry any of them or none.
        /// </summary>
        public byte? GuardPatrolStatusId { get; set; }
        public int? GuardTourPatrolCheckpointId { get; set; }
        public int? GuardTourScheduleNoteId { get; set; }
        public Guid? DigitalMediaId { get; set; }
        public Guid? ReportId { get; set; }
        /// <summary>
        /// Detail and IncompleteReason are declared with maximum lengths of 1000 and 150 for their
        /// SQLite columns.
        /// </summary>
        [MaxLength(1000)]
        public string Detail { get; set; }
        [MaxLength(150)]
        public string IncompleteReason { get; set; }
        public GuardTourPatrolActivityType ActivityType { get; set; }
    }
}
