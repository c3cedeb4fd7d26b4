/*
 * Abstract base for a synchronizable media record linked to a parent by a string id and stored
 * through SQLite, with its "id" column mapped onto the inherited ReferenceId. Equality and hashing
 * use only filename, parent, title and size. Subclasses supply ParentId and a public Clone that
 * hands a new instance to the protected copy helper.
 */
using System;
using Melberel.DataSync.Core;
using SQLite;

namespace iTrak.Mobile.DTO
{
    public abstract class DigitalMediaBase : DtoBase, IBinarySynchronizable, IEquatable<DigitalMediaBase>
    {
        public abstract string ParentId { get; set; }

        protected DigitalMediaBase()
        {
            // Each new instance stamps RecordDate with local time, not UTC.
            RecordDate = DateTime.Now;
        }

        [Column("id")]
        public Guid DigitalMediaId
        {
            // DigitalMediaId is only an alias, so the stored id and ReferenceId are always the
            // same value.
            get => ReferenceId;
            set => ReferenceId = value;
        }

        public string FormerFilename { get; set; }
        public string Title { get; set; }
        public long? Size { get; set; }
        public string Data { get; set; }
        public bool HideUploadNotification { get; set; }
        public Guid? CopyFromReferenceId { get; set; }
        [DateTimeLocal] public DateTime RecordDate { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as DigitalMediaBase);
        }

        public bool Equals(DigitalMediaBase other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Data, dates, version and ids are ignored, so two records with different content but
            // the same four fields compare equal.
            return Equals(other.FormerFilename, FormerFilename) && Equals(other.ParentId, ParentId) && Equals(other.Title, Title)
                && Equals(other.Size, Size);
        }

        protected DigitalMediaBase Clone(DigitalMediaBase obj)
        {
            // Copies onto the caller's instance and returns it; HideUploadNotification and
            // CopyFromReferenceId keep whatever values obj already holds.
            obj.FormerFilename = FormerFilename;
            obj.IsInactive = IsInactive;
            obj.ParentId = ParentId;
            obj.RecordDate = RecordDate;
            obj.Recorder = Recorder;
            obj.ReferenceId = ReferenceId;
            obj.Size = Size;
            obj.Title = Title;
            obj.UpdatedAt = UpdatedAt;
            obj.Version = Version;
            obj.Data = Data;
            return obj;
        }
        public abstract DigitalMediaBase Clone();

        public override int GetHashCode()
        {
            // The anonymous type combines the same four fields Equals compares, so equal objects
            // hash alike.
            return new { FormerFilename, ParentId, Size, Title }.GetHashCode();
        }

        /// <summary>
        /// The explicit interface property forwards to the inherited ReferenceId, so sync code and
        /// DigitalMediaId read and write one value.
        /// </summary>
        Guid ISynchronizable.ReferenceId
        {
            get => ReferenceId;
            set => ReferenceId = value;
        }
    }
}
