using System;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using SQLite;

namespace TELRETIA.Portable.DTO
{
    public abstract class DigitalMediaBase : DtoBase, IBinarySynchronizable
    {
        [Column("id")]
        public virtual Guid DigitalMediaId { get; set; }

        public int ItemTypeId { get; set; }

        public string FormerFilename { get; set; }

        public string Extension { get; set; }

        public string ContentType { get; set; }

        public string Title { get; set; }

        public string Detail { get; set; }

        public long? Size { get; set; }

        public string Data { get; set; }
        
        public bool HideUploadNotification { get; set; }

        public Guid? CopyFromReferenceId { get; set; }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }

        protected DigitalMediaBase()
        {
            // Stamped from the device's local clock, not UTC. Clone overwrites it with the
            // source's value.
            RecordDate = DateTime.Now;
        }

        /// <summary>
        /// Represent the identifier related to this DigitalMedia.
        /// The entity to which this DigitalMedia will be attached.
        /// </summary>
        public abstract string ParentId { get; set; }

        /// <summary>
        /// Verify if all the fields of the current object is equal to the fields of another digital media object to determine if to media files are the same.
        /// 
        /// We use all the fields instead of only the ID to verify if the file changed or not.
        /// </summary>
        /// <param name="obj">The digital media to check against the current object</param>
        /// <returns>True if both media as same data</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a DigitalMediaBase becomes null here and compares false.
            return Equals(obj as DigitalMediaBase);
        }

        /// <summary>
        /// Verify if all the fields of the current object is equal to the fields of another digital media object to determine if to media files are the same.
        /// 
        /// We use all the fields instead of only the ID to verify if the file changed or not.
        /// </summary>
        /// <param name="obj">The digital media to check against the current object</param>
        /// <returns>True if both media as same data</returns>
        public bool Equals(DigitalMediaBase obj)
        {
            // Casting to object bypasses any == overload, so this is a plain reference null check.
            if ((object)obj == null)
            {
                return false;
            }

            // RecordDate, Recorder, ReferenceId, Data, HideUploadNotification and
            // CopyFromReferenceId are not compared either, so objects that differ only there are
            // equal.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Everything except UpdatedAt, Version and IsInactive
            return this.FormerFilename == obj.FormerFilename &&
                   this.Extension == obj.Extension &&
                   this.ContentType == obj.ContentType &&
                   this.ItemTypeId == obj.ItemTypeId &&
                   this.ParentId == obj.ParentId &&
                   this.DigitalMediaId == obj.DigitalMediaId &&
                   this.Title == obj.Title &&
                   this.Detail == obj.Detail &&
                   this.Size == obj.Size;
        }

        /// <summary>
        /// Overload of the Clone() so it can be used in derived classes
        /// </summary>
        protected DigitalMediaBase Clone(DigitalMediaBase obj)
        {
            // Copies into the instance the caller supplies and returns that same instance, so a
            // derived Clone() can pass a new object of its own type. HideUploadNotification and
            // CopyFromReferenceId are not copied and keep the target's values.
            obj.ContentType = this.ContentType;
            obj.Detail = this.Detail;
            obj.DigitalMediaId = this.DigitalMediaId;
            obj.Extension = this.Extension;
            obj.FormerFilename = this.FormerFilename;
            obj.IsInactive = this.IsInactive;
            obj.ItemTypeId = this.ItemTypeId;
            obj.ParentId = this.ParentId;
            obj.RecordDate = this.RecordDate;
            obj.Recorder = this.Recorder;
            obj.ReferenceId = this.ReferenceId;
            obj.Size = this.Size;
            obj.Title = this.Title;
            obj.UpdatedAt = this.UpdatedAt;
            obj.Version = this.Version;
            // Data is copied by reference. Strings are immutable, so neither object can change the
            // other through it.
            obj.Data = this.Data;
            return obj;
        }

        public abstract DigitalMediaBase Clone();

        /// <summary>
        ///     This is to implements the interface of ISynchronizable.
        /// </summary>
        Guid ISynchronizable.ReferenceId
        {
            // Routes the interface member to the inherited ReferenceId, so both names read and
            // write one value.
            get { return this.ReferenceId; }
            set { this.ReferenceId = value; }
        }
    }
}
