/*
 * A checkpoint inside a running patrol, stored under column "id" and tied to its patrol by both
 * GuardTourPatrolId and GuardTourScheduleId, each marked as a reference to GuardTourPatrol. It
 * records the location, the optional technology ids the checkpoint offers, whether it was
 * completed, which technology acknowledged it, and an optional schedule checkpoint id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO.Sync;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourPatrolCheckpointTable")]
    public class GuardTourPatrolCheckpoint : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourPatrolCheckpointTable";

        [Column("id")]
        public int GuardTourPatrolCheckpointId { get; set; }

        [Reference(typeof(GuardTourPatrol), nameof(GuardTourPatrol.GuardTourPatrolId))]
        public int GuardTourPatrolId { get; set; }

        [Reference(typeof(GuardTourPatrol), nameof(GuardTourPatrol.GuardTourScheduleId))]
        public int GuardTourScheduleId { get; set; }

        public int LocationId { get; set; }
        /// <summary>
        /// Nullable, so a location may lack any of geolocation, barcode, beacon or NFC.
        /// </summary>
        public int? LocationGeolocationId { get; set; }
        public int? LocationBarcodeId { get; set; }
        public int? LocationBeaconId { get; set; }
        public int? LocationNfcId { get; set; }
        public bool IsCompleted { get; set; }
        public string Name { get; set; }
        public TechnologyType AcknowledgedTechnology { get; set; }
        public int? GuardTourScheduleCheckpointId { get; set; }
    }
}
