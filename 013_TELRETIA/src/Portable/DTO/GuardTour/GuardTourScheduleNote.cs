/*
 * A free-text note on a patrol, stored under column "id" and tied to the patrol by
 * GuardTourPatrolId and GuardTourScheduleId, both marked as references to GuardTourPatrol.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Sync;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourScheduleNoteTable")]
    public class GuardTourScheduleNote : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourScheduleNoteTable";

        [Column("id")]
        public int GuardTourScheduleNoteId { get; set; }

        [Reference(typeof(GuardTourPatrol), nameof(GuardTourPatrol.GuardTourPatrolId))]
        public int GuardTourPatrolId { get; set; }

        [Reference(typeof(GuardTourPatrol), nameof(GuardTourPatrol.GuardTourScheduleId))]
        public int GuardTourScheduleId { get; set; }
        /// <summary>
        /// Has no MaxLength attribute, unlike the Detail field on GuardTourPatrolActivity.
        /// </summary>
        public string Note { get; set; }
    }
}
