/*
 * Binds a beacon to a guard-tour location, identified by a proximity Guid plus optional major and
 * minor numbers, with proximity text and a distance. Every identifying field here is nullable.
 */
using System;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class LocationBeacon
    {
        [PrimaryKey]
        public int LocationBeaconId { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        public Guid? ProximityUid { get; set; }
        public string Proximity { get; set; }
        public int? Minor { get; set; }
        public int? Major { get; set; }
        public double? Distance { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
    }
}
