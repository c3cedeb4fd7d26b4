/*
 * A user's geographic position with first and last name, aka and badge, plus recorder, record date
 * and inactive flag, stored as a SQLite row keyed by UserGeoLocationId. The position object itself
 * is not a column; it is saved as JSON text through PositionString.
 */
namespace TELRETIA.Portable.DTO.UserGeolocation
{
    using System;
    using Newtonsoft.Json;
    using TELRETIA.Dto;
    using TELRETIA.Portable.DTO;
    using SQLite;

    public class UserGeolocation
    {
        [PrimaryKey]
        public int UserGeoLocationId { get; set; }

        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Aka { get; set; }

        public string Badge { get; set; }

        /// <summary>
        /// SQLite cannot map a GeoPosition to a column, so it is ignored here and persisted through
        /// PositionString.
        /// </summary>
        [Ignore]
        public GeoPosition Position { get; set; }

        public int Recorder { get; set; }

        public DateTime RecordDate { get; set; }

        public bool IsInactive { get; set; }

        /// <summary>
        /// [JsonIgnore] keeps the position from being serialized a second time as text. A null
        /// Position is written as an empty string.
        /// </summary>
        [Column("Position")]
        [JsonIgnore]
        public string PositionString
        {
            get
            {
                return (this.Position == null) ? string.Empty : JsonConvert.SerializeObject(this.Position);
            }

            set
            {
                // A blank or whitespace value leaves Position as it was instead of clearing it to
                // null.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    this.Position = JsonConvert.DeserializeObject<GeoPosition>(value);
                }
            }
        }
    }
}
