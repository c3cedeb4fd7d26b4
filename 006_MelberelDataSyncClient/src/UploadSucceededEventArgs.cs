/*
 * Adds the synchronized binary object, fixed at construction, and settable Completed and Cancelled
 * flags to upload event data.
 */
using Melberel.DataSync.Core;

namespace Melberel.DataSync.Client
{
    public class UploadSucceededEventArgs : UploadEventArgs
    {
        public bool Completed { get; set; }
        public bool Cancelled { get; set; }
        public IBinarySynchronizable Binary { get; }

        public UploadSucceededEventArgs(IDataSyncBinaryUpload upload, IBinarySynchronizable binary) : base(upload)
        {
            Binary = binary;
        }
    }
}
