/*
 * GeoLocation links a position to an item type, parent id and group, with record date and
 * recorder.
 */
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Dto
{
    [Table("GeoLocation")]
    public class GeoLocation
    {
        public int Id { get; set; }

        public string RecordDate { get; set; }

        public int? Recorder { get; set; }

        public int? ItemTypeId { get; set; }

        public int? ParentID { get; set; }

        /// <summary>
        /// Position is ignored by sqlite-net, so its coordinates are not stored in the GeoLocation
        /// table.
        /// </summary>
        [Ignore]
        public GeoPosition Position { get; set; }

        public int? GroupId { get; set; }
    }
}
