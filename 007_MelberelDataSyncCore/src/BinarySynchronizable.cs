/*
 * Base for synchronizable records that carry file content, adding parent, size, payload and naming
 * fields. ParentId is abstract, so each derived type supplies its own storage for it.
 */
using System;

namespace Melberel.DataSync.Core
{
    public abstract class BinarySynchronizable : Synchronizable, IBinarySynchronizable
    {
        public abstract string ParentId { get; set; }

        public long? Size { get; set; }
        public string Data { get; set; }
        public bool HideUploadNotification { get; set; }
        public string FormerFilename { get; set; }
        public string Title { get; set; }
        public Guid? CopyFromReferenceId { get; set; }
    }
}
