/*
 * Logo record for printing, stored in SQLite, with the media and its thumbnail held as strings.
 */
using SQLite;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class PrintLogoModel
    {
        public string Detail { get; set; }
        public string Title { get; set; }
        public string ParentId { get; set; }
        public int itemTypeId { get; set; }
        public string ContentType { get; set; }
        public string Extension { get; set; }
        public string FormerFilename { get; set; }
        public string digitalMediaId { get; set; }
        public int Recorder { get; set; }
        /// <summary>
        /// The record date is kept as text, not as a DateTime.
        /// </summary>
        public string RecordDate { get; set; }
        public bool IsInactive { get; set; }
        public int ID { get; set; }
        public int? GroupId { get; set; }
        public int? ParentSqliteId { get; set; }
        /// <summary>
        /// A nullable auto-increment key, which SQLite assigns when the row is inserted.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int? SqliteId { get; set; }
        public string DigitalMediaData { get; set; }
        public string ThumbnailData { get; set; }
    }
}
