/*
 * Event data carrying the binary upload record that the event concerns.
 */
using System;

namespace Melberel.DataSync.Client
{
    public class UploadEventArgs : EventArgs
    {
        public IDataSyncBinaryUpload DataSyncBinaryUpload { get; }

        public UploadEventArgs(IDataSyncBinaryUpload upload)
        {
            DataSyncBinaryUpload = upload;
        }
    }
}
