/*
 * Binds a barcode string to a guard-tour location through LocationId, keyed by LocationBarcodeId,
 * with a name and an inactive flag.
 */
using System;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class LocationBarcode
    {
        [PrimaryKey]
        public int LocationBarcodeId { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
    }
}
