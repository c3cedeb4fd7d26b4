/*
 * Stores the last binary data seen per key; BinaryLazyUpload compares LastData against current
 * Data.
 */
using System;

namespace Melberel.DataSync.Client.Internal
{
    internal sealed class DataSyncBinaryChanges
    {
        public int Id { get; set; }
        public Guid Key { get; set; }
        public string LastData { get; set; }
    }
}
