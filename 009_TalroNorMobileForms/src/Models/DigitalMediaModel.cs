/*
 * Holds one media item with its local and server ids, descriptive fields and base64 content.
 * Title, Detail and Data notify through BaseModel's SetProperty, and the rest are plain
 * properties. Equality looks at ids, inactive state, text and content, while the hash uses only
 * the ids.
 */
using System;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// A photo or file attached to a report, as the media manager saves it with its parent record.
    /// </summary>
    public class DigitalMediaModel : BaseModel
    {
        private string _title;
        private string _detail;
        private string _data;

        public int? SqliteId { get; set; }

        public int? ParentSqliteId { get; set; }

        public int ID { get; set; }

        public string DigitalMediaId { get; set; }

        public string ParentId { get; set; }

        public int? GroupId { get; set; }

        public int ItemTypeId { get; set; }

        public bool IsInactive { get; set; }

        public string RecordDate { get; set; }

        public int Recorder { get; set; }

        public string FormerFilename { get; set; }

        public string Extension { get; set; }

        public string ContentType { get; set; }

        public bool DigitalMediaHasBeenChanged { get; set; }

        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public string Detail { get => _detail; set => SetProperty(ref _detail, value); }

        /// <summary>
        /// The media itself, base64 encoded.
        /// </summary>
        public string Data { get => _data; set => SetProperty(ref _data, value); }

        public DigitalMediaModel Clone()
        {
            // No member is cloned on its own here, unlike DailyEventModel.Clone, which also clones
            // its event type, address and backup list.
            return ShallowCopy<DigitalMediaModel>();
        }

        public override bool Equals(object obj)
        {
            // Group, item type, record date, recorder, file name, extension, content type and the
            // changed flag are ignored, so items differing only there count equal; Data is
            // compared as the whole encoded string.
            return obj is DigitalMediaModel other
                   && Equals(SqliteId, other.SqliteId)
                   && ID == other.ID
                   && Equals(DigitalMediaId, other.DigitalMediaId)
                   && Equals(ParentId, other.ParentId)
                   && IsInactive == other.IsInactive
                   && Equals(Title, other.Title)
                   && Equals(Detail, other.Detail)
                   && Equals(Data, other.Data);
        }

        public override int GetHashCode()
        {
            // SqliteId, ID and DigitalMediaId are all checked in Equals, so equal items always
            // hash alike.
            return HashCode.Combine(SqliteId, ID, DigitalMediaId);
        }
    }
}
