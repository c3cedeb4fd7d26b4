using System;
using Melberel.DataSync.Core;
using SQLite;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// Base class of the iTrak records that are synchronized with the server.
    /// </summary>
    public abstract class DtoBase : Synchronizable
    {
        [PrimaryKey]
        public new Guid ReferenceId
        {
            get => base.ReferenceId;
            set => base.ReferenceId = value;
        }

        /// <summary>
        /// The user name of the user that recorded the object.
        /// </summary>
        public string Recorder { get; set; }
    }
}
