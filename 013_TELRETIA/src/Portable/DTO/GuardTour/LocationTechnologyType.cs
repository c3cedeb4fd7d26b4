using System;
using Newtonsoft.Json;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    /// <summary>
    /// The JSON title and TABLE_NAME must stay equal to the "LocationTechnologyTypeTable" table
    /// name.
    /// </summary>
    [JsonObject(Title = "LocationTechnologyTypeTable")]
    public class LocationTechnologyType
    {
        [JsonIgnore]
        public const string TABLE_NAME = "LocationTechnologyTypeTable";

        /// <summary>
        /// Primary Key
        /// </summary>
        [Column("id")]
        [JsonProperty("Id")]
        public byte LocationTechnologyTypeId { get; set; }

        /// <summary>
        /// NFC Tag, GeoFence, Barcode, Beacon
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Identifies the user who created the record.
        /// </summary>
        public int Recorder { get; set; }

        /// <summary>
        /// Contains the date and time the record was created.
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// Indicates if the record is inactive or active.
        /// </summary>
        public bool IsInactive { get; set; }
    }
}
