/*
 * Fields common to every synchronized record; Synchronizable fills ReferenceId and RecordDate on
 * construction.
 */
using System;

namespace Melberel.DataSync.Core
{
    public interface ISynchronizable
    {
        Guid ReferenceId { get; set; }
        DateTime RecordDate { get; set; }
        bool IsInactive { get; set; }
        DateTime? UpdatedAt { get; set; }
        byte[] Version { get; set; }
        DateTime MobileDate { get; set; }
        bool IsTemporary { get; set; }
    }
}
