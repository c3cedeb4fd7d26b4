/*
 * Ties a geographic position to a guard-tour location. Position is ignored by the SQLite mapping
 * and is stored instead through PositionString as JSON in the "Position" column. That string is
 * itself hidden from JSON serialization, so Position is not serialized twice.
 */
using System;
using Newtonsoft.Json;
using TELRETIA.Dto;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class LocationGeoLocation
    {
        [PrimaryKey]
        public int LocationGeoLocationId { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        [Ignore]
        public GeoPosition Position { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }

        [Column("Position")]
        [JsonIgnore]
        public string PositionString
        {
            get
            {
                // A null Position is saved as an empty string.
                return Position != null ? JsonConvert.SerializeObject(Position) : string.Empty;
            }
            set
            {
                // Empty or whitespace input leaves Position as it was instead of clearing it to
                // null.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    Position = JsonConvert.DeserializeObject<GeoPosition>(value);
                }
            }
        }
    }
}
