/*
 * Temporarily hides a binary row's payload and state while the row is processed, then restores
 * them and adjusts its queued upload. The constructor saves Data and IsInactive. It marks the row
 * inactive if its binary differs from the last recorded DataSyncBinaryChanges entry or is already
 * uploading, and it clears Data unless HideUploadNotification is set. The caller then finishes
 * with CompleteAsync, which restores the saved values and cancels or re-enqueues the upload, or
 * with Dispose, which only restores them.
 */
using Melberel.DataSync.Core;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client.Internal
{
    internal sealed class BinaryLazyUpload : IDisposable
    {
        private readonly IBinarySynchronizable _binarySynchronizable;
        private IDataSyncConfiguration _configuration;
        private IDataSyncBinaryManager _binaryManager;

        private string _data;
        private bool? _isInactive;

        /// <summary>
        /// When background upload is off or the row is not an IBinarySynchronizable, _data stays
        /// null, so CompleteAsync and Dispose later do nothing.
        /// </summary>
        public BinaryLazyUpload(IDataSyncConfiguration configuration, IDataSyncBinaryManager binaryManager, ISynchronizable synchronizable)
        {
            if (configuration.EnableBackgroundUpload)
            {
                _binarySynchronizable = synchronizable as IBinarySynchronizable;
                if (_binarySynchronizable == null)
                    return;

                _binaryManager = binaryManager;
                _configuration = configuration;
                _data = _binarySynchronizable.Data;
                _isInactive = _binarySynchronizable.IsInactive;

                // A binary counts as changed when no DataSyncBinaryChanges row matches its
                // ReferenceId and Data is non-null, or when the stored LastData differs, e.g.
                // stored "abc" against current "abd".
                if (HasBinaryChanges(_binarySynchronizable) || binaryManager.IsUploading(_binarySynchronizable))
                {
                    _binarySynchronizable.IsInactive = true;
                }

                if (!_binarySynchronizable.HideUploadNotification)
                {
                    _binarySynchronizable.Data = null;
                }
            }
        }

        public async Task CompleteAsync()
        {
            // Acts only when a non-blank payload was saved; the original Data and IsInactive are
            // put back first, so the change check below compares the original payload.
            if (!string.IsNullOrWhiteSpace(_data))
            {
                _binarySynchronizable.Data = _data;
                _binarySynchronizable.IsInactive = _isInactive.Value;

                // Branches on the saved state, not on the value the constructor may have forced to
                // true: a row that was active and has changed gets cancelled then re-enqueued, and
                // a row that was already inactive only gets cancelled.
                switch (_isInactive)
                {
                    case false:
                        if (HasBinaryChanges(_binarySynchronizable))
                        {
                            DataSyncLogger.Log($"Binary change detected for {_binarySynchronizable.FormerFilename} (#{_binarySynchronizable.ReferenceId}), cancelling and re-enqueuing upload again");

                            _binaryManager.CancelUpload(_binarySynchronizable);
                            await _binaryManager.EnqueueUploadAsync(_binarySynchronizable);
                        }
                        break;
                    default:
                        DataSyncLogger.Log($"Binary was manually deleted by user {_binarySynchronizable.FormerFilename} (#{_binarySynchronizable.ReferenceId}), cancelling upload");
                        _binaryManager.CancelUpload(_binarySynchronizable);
                        break;
                }

                // Clearing the saved values makes a second CompleteAsync or a later Dispose a
                // no-op.
                _data = null;
                _isInactive = null;
                _binaryManager = null;
                _configuration = null;
            }
        }

        /// <summary>
        /// Reads through _configuration, so it can only run while the saved values are still held.
        /// </summary>
        private bool HasBinaryChanges(IBinarySynchronizable binary)
        {
            var lastBinaryData = _configuration.Storage.Query<DataSyncBinaryChanges>().FirstOrDefault(p => p.Key == binary.ReferenceId);
            return lastBinaryData?.LastData != binary.Data;
        }

        /// <summary>
        /// Restores the row the same way CompleteAsync does but leaves the upload queue untouched.
        /// </summary>
        public void Dispose()
        {
            if (!string.IsNullOrWhiteSpace(_data))
            {
                _binarySynchronizable.Data = _data;
                _binarySynchronizable.IsInactive = _isInactive.Value;

                _data = null;
                _isInactive = null;
                _binaryManager = null;
                _configuration = null;
            }
        }
    }
}
