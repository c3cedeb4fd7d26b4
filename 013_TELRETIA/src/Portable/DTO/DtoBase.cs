using Melberel.DataSync.Core;
using SQLite;
using System;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Base class for synchronizable data transfer objects
    /// </summary>
    public abstract class DtoBase : Synchronizable
    {
        /// <summary>
        /// Initializes a new instance of the DtoBase class
        /// </summary>
        protected DtoBase()
        {
        }

        /// <summary>
        /// Gets or sets the reference id, PK
        /// </summary>
        [PrimaryKey]
        public new Guid ReferenceId
        {
            // Hides the base ReferenceId only so [PrimaryKey] can be placed on it. The value
            // itself is still stored on the base class, so both views stay in sync.
            get { return base.ReferenceId; }
            set { base.ReferenceId = value; }
        }

        /// <summary>
        /// Gets or sets the user id that recorded the object
        /// </summary>
        public int Recorder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the object was created offline
        /// </summary>
        public bool IsCreatedOffline { get; set; }
    }
}
