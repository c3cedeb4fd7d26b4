/*
 * Binds an NFC tag id string to a guard-tour location, keyed by LocationNfcId, with a name,
 * recorder and inactive flag.
 */
using System;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class LocationNfc
    {
        [PrimaryKey]
        public int LocationNfcId { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        public string NfcId { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
    }
}
