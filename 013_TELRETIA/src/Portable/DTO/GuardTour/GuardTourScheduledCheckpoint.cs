/*
 * One planned checkpoint of a schedule, with GuardTourScheduledCheckpointId as its SQLite primary
 * key and GuardTourScheduleId linking it to its schedule. Order sets its place in the tour, and
 * the location technology ids are nullable.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO.Sync;
using SQLite;
using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourScheduledCheckpoint
    {
        [PrimaryKey]
        public int GuardTourScheduledCheckpointId { get; set; }
        public int GuardTourScheduleId { get; set; }
        public int LocationId { get; set; }
        public int? LocationGeolocationId { get; set; }
        public int? LocationBeaconId { get; set; }
        public int? LocationBarcodeId { get; set; }
        public int? LocationNfcId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Held as an int, not as the TechnologyType enum that GuardTourPatrolCheckpoint uses for
        /// acknowledgement.
        /// </summary>
        public int? RequiredTechnologyType { get; set; }
        public int Order { get; set; }
        public GuardTourLocationNodeType NodeType { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
    }
}
