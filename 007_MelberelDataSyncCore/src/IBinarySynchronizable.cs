/*
 * Contract for synchronizable records that carry file content; BinarySynchronizable implements it,
 * and GetBinaryId uses its CopyFromReferenceId.
 */
using System;

namespace Melberel.DataSync.Core
{
    public interface IBinarySynchronizable : ISynchronizable
    {
        string ParentId { get; set; }
        long? Size { get; set; }
        string Data { get; set; }
        string FormerFilename { get; set; }
        string Title { get; set; }
        bool HideUploadNotification { get; set; }
        Guid? CopyFromReferenceId { get; set; }
    }
}
