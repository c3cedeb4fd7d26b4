using Melberel.DataSync.Core;
using System;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Manages the queue of binary uploads.
    /// </summary>
    public interface IDataSyncBinaryManager : IDisposable
    {
        void TriggerUploads();
        Task EnqueueUploadAsync(IBinarySynchronizable binary);
        void RestoreUploadQueue(bool force = false);
        void CancelUpload(IBinarySynchronizable binary);
        bool IsUploading(IBinarySynchronizable binary);

        /// <summary>Database files cannot be shared between different app versions, some break, some are simply incompatible and some clear the fields. This is the safest method to remove all queue items.</summary>
        void SetVersion(string version);
    }
}
