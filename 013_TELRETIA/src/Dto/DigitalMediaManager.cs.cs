/*
 * Describes one stored media item: its file name, extension, content type, parent id, title,
 * detail, and the media and thumbnail data held as strings. SqliteId is a local key, separate from
 * ID.
 */
using TELRETIA.Dto.Interface;
using SQLite;
using System.ComponentModel.DataAnnotations.Schema;

namespace TELRETIA.Dto
{
    public class DigitalMediaManager : IServiceDto
    {
        /// <summary>
        /// SQLite assigns this nullable key on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? SqliteId { get; set; }
        public int? ParentSqliteId { get; set; }
        public int? GroupId { get; set; }
        public int ID { get; set; }
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public string digitalMediaId { get; set; }
        public string FormerFilename { get; set; }
        public string Extension { get; set; }
        public string ContentType { get; set; }
        public int itemTypeId { get; set; }
        public string ParentId { get; set; }
        public string Title { get; set; }
        public string Detail { get; set; }
        public string DigitalMediaData { get; set; }
        public string ThumbnailData { get; set; }
    }
}
