/*
 * Declares a handler that starts and cancels binary uploads and reports their start, failure and
 * success through events.
 */
using System;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    public interface IDataSyncUploadHandler
    {
        event EventHandler<UploadSucceededEventArgs> UploadSucceeded;

        event EventHandler<UploadEventArgs> UploadFailed;

        event EventHandler<UploadEventArgs> UploadStarted;

        string TriggerUpload(IDataSyncBinaryUpload dataSyncBinaryUpload);

        Task CancelUploadAsync(IDataSyncBinaryUpload dataSyncBinaryUpload);
    }
}
