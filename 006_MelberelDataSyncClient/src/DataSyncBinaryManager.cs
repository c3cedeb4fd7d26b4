/*
 * Queues the binary payloads of synchronizable records for upload and hands them to an upload
 * handler one at a time. Each pending upload is kept both as a stored DataSyncBinaryUpload row, so
 * it survives a restart, and as an entry in an in-memory queue. EnqueueUploadAsync adds to both,
 * RestoreUploadQueue rebuilds the queue from storage, and TriggerNextUpload starts the next entry
 * under a lock. The handler's events then drive the cycle: success deletes the row and records the
 * uploaded data, while failure counts a retry, may refresh credentials and requeues. A queue entry
 * whose stored row has been deleted is skipped when dequeued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melberel.DataSync.Core;
using Melberel.DataSync.Client.Internal;
using Newtonsoft.Json;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Callers must call TriggerUploads or RestoreUploadQueue after enqueuing, because
    /// EnqueueUploadAsync only queues and never starts an upload.
    /// </summary>
    public class DataSyncBinaryManager : IDataSyncBinaryManager, IDisposable
    {
        /// <summary>
        /// DequeueUpload replaces BinaryUpload with a freshly queried copy of the stored row before
        /// the upload starts.
        /// </summary>
        private class BinaryUploadRequest
        {
            public IDataSyncBinaryUpload BinaryUpload { get; set; }
        }

        /// <summary>
        /// Checked only in RestoreUploadQueue, with a strict comparison: a row with Retries 15 is
        /// still queued, while one with 16 is deleted.
        /// </summary>
        public const int MAX_RETRIES = 15;

        private readonly IDataSyncUploadHandler _uploadHandler;
        private readonly IDataSyncStorage _storageClient;
        private readonly IDataSyncClient _httpClient;
        private readonly IDataSyncAuthenticationProvider _authProvider;

        /// <summary>
        /// When true, TriggerNextUpload refuses to start while an upload is running; when false,
        /// each call may start another upload alongside the running one.
        /// </summary>
        public bool ControlUploadQueue { get; set; }

        /// <summary>
        /// Lost on restart; RestoreUploadQueue rebuilds it from the stored rows.
        /// </summary>
        private readonly Queue<BinaryUploadRequest> _queue = new Queue<BinaryUploadRequest>();
        private readonly Object _triggerLock = new Object();
        /// <summary>
        /// Passed to GetBinaryId when building the upload URL; it stays null until SetVersion is
        /// called.
        /// </summary>
        private string _version;
        /// <summary>
        /// Lets RestoreUploadQueue run once per instance unless it is forced.
        /// </summary>
        private bool _queueRestored = false;
        /// <summary>
        /// Set when an upload starts and cleared by the success and failure callbacks, or when
        /// nothing is left to dequeue.
        /// </summary>
        private bool _uploadInProgress = false;

        public DataSyncBinaryManager(IDataSyncConfiguration configuration)
        {
            // Any missing dependency makes construction throw InvalidOperationException.
            _uploadHandler = configuration.UploadHandler ?? throw new InvalidOperationException("Configuration.UploadHandler is required");
            _storageClient = configuration.Storage ?? throw new InvalidOperationException("Configuration.Storage is required");
            _httpClient = configuration.Client ?? throw new InvalidOperationException("Configuration.Client is required");
            _authProvider = configuration.AuthenticationProvider ?? throw new InvalidOperationException("Configuration.AuthenticationProvider is required");

            // These subscriptions are removed again in Dispose.
            _uploadHandler.UploadSucceeded += HandleUploadSucceeded;
            _uploadHandler.UploadFailed += HandleUploadFailed;
            _uploadHandler.UploadStarted += HandleUploadStarted;
        }

        public void TriggerUploads()
        {
            TriggerNextUpload();
        }

        /// <summary>
        /// Data that is null or whitespace is ignored, and so is a record that already has a stored
        /// pending upload.
        /// </summary>
        public async Task EnqueueUploadAsync(IBinarySynchronizable binary)
        {
            if (string.IsNullOrWhiteSpace(binary.Data))
            {
                DataSyncLogger.Log($"Data is empty, ignoring digital media");
                return;
            }

            var tableName = _storageClient.GetTableName(binary.GetType());
            // The duplicate check matches on table name and ReferenceId against storage, so a
            // second enqueue is ignored while the first is still pending, even if its data
            // differs.
            var exists = _storageClient.Query<DataSyncBinaryUpload>().Any(p => p.TableName == tableName && p.Key == binary.ReferenceId);

            if (exists)
            {
                DataSyncLogger.Log($"Digital Media for {tableName} with id {binary.ReferenceId} already queued, ignoring digital media");
                return;
            }

            // Called before GetBinaryId and before the base address and headers are read below.
            _httpClient.InvokeDataSyncFilter(binary.GetType());
            var binaryId = binary.GetBinaryId(_version);
            // For table "Photo" this gives BaseAddress + "sync/PhotoSync/{binaryId}/data". No
            // separator is added after BaseAddress.
            var url = $"{_httpClient.BaseAddress}sync/{tableName}Sync/{binaryId}/data";

            // The credentials current at enqueue time are stored on the row; ReAuthenticate
            // rewrites them later if the server answers unauthorized.
            var authentication = await _authProvider.GetCurrentAuthenticationInfoAsync();

            // Dto holds the record serialized without Data, and DtoType holds its type so the
            // record can be rebuilt later.
            var binaryUpload = new DataSyncBinaryUpload
            {
                CustomHeaders = DataSyncBinaryUpload.ConvertCustomHeaders(_httpClient.CustomHeaders),
                Key = binary.ReferenceId,
                TableName = tableName,
                Url = url,
                Username = authentication.Username,
                Password = authentication.Password,
                Token = authentication.Token,
                RefreshToken = authentication.RefreshToken,
                Data = binary.Data,
                FormerFilename = binary.FormerFilename,
                Dto = GenerateDto(binary),
                HideUploadNotification = binary.HideUploadNotification,
                Title = binary.Title,
                DtoType = binary.GetType().AssemblyQualifiedName
            };
            // The row is persisted before it is queued, so a restart before the upload starts
            // still leaves it for RestoreUploadQueue.
            _storageClient.Insert(binaryUpload);
            _queue.Enqueue(new BinaryUploadRequest { BinaryUpload = binaryUpload });
            return;
        }

        public void RestoreUploadQueue(bool force = false)
        {
            if (_queueRestored && !force)
            {
                return;
            }

            _queueRestored = true;
            // Oldest rows come first, so they are queued and uploaded first.
            var pendingUploads = _storageClient.Query<DataSyncBinaryUpload>().OrderBy(p => p.RecordDate).ToList();

            foreach (var pendingUpload in pendingUploads)
            {
                try
                {
                    if (pendingUpload.Retries > MAX_RETRIES)
                    {
                        DataSyncLogger.Log($"Abandoning upload for {pendingUpload?.FormerFilename}/{pendingUpload.Key}, MAX_RETRIES of {MAX_RETRIES} reached, last error: {pendingUpload.LastError}");
                        _storageClient.Delete(pendingUpload);
                        continue;
                    }

                    // A row missing any of Dto, DtoType or Data is rebuilt from the current local
                    // record.
                    if (string.IsNullOrWhiteSpace(pendingUpload.Dto) || string.IsNullOrWhiteSpace(pendingUpload.DtoType) || string.IsNullOrWhiteSpace(pendingUpload.Data))
                    {
                        var entry = (IBinarySynchronizable)_storageClient.QueryById(pendingUpload.TableName, pendingUpload.Key);

                        // The row is dropped when the record is gone, or when neither the record
                        // nor the row holds data.
                        if (entry == null || (entry.Data == null && pendingUpload.Data == null))
                        {
                            _storageClient.Delete(pendingUpload);
                            continue;
                        }

                        // The record's data wins, and the stored data is kept only when the record
                        // has none.
                        pendingUpload.Data = entry.Data ?? pendingUpload.Data;
                        pendingUpload.Dto = GenerateDto(entry);
                        pendingUpload.DtoType = entry.GetType().AssemblyQualifiedName;
                        pendingUpload.FormerFilename = entry.FormerFilename;
                        pendingUpload.HideUploadNotification = entry.HideUploadNotification;
                        pendingUpload.Title = entry.Title;
                        _storageClient.Update(pendingUpload);
                    }

                    // Duplicates are matched on Key alone, not on table, so a forced second
                    // restore does not queue a row twice.
                    if (_queue.Any(x => x.BinaryUpload.Key == pendingUpload.Key))
                    {
                        continue;
                    }

                    _queue.Enqueue(new BinaryUploadRequest { BinaryUpload = pendingUpload });
                }
                catch (Exception ex)
                {
                    // A failure on one row is logged, and the loop continues with the remaining
                    // rows.
                    DataSyncLogger.Log($"Error restoring upload Queue for {pendingUpload.TableName} #{pendingUpload.Key}: {ex.ToString()}");
                }
            }

            TriggerUploads();
        }

        /// <summary>
        /// The stored row is deleted before the handler is told to cancel, so DequeueUpload will
        /// skip any queue entry left for it.
        /// </summary>
        public void CancelUpload(IBinarySynchronizable binary)
        {
            var tableName = _storageClient.GetTableName(binary.GetType());
            var pendingUpload = _storageClient.Query<DataSyncBinaryUpload>().FirstOrDefault(p => p.TableName == tableName && p.Key == binary.ReferenceId);

            if (pendingUpload == null)
            {
                DataSyncLogger.Log($"Upload already completed? could not be found.");
                return;
            }

            _storageClient.Delete(pendingUpload);
            _uploadHandler.CancelUploadAsync(pendingUpload);
        }

        /// <summary>
        /// Returns true while a stored row exists, meaning the upload is queued, running or waiting
        /// for a retry.
        /// </summary>
        public bool IsUploading(IBinarySynchronizable binary)
        {
            var tableName = _storageClient.GetTableName(binary.GetType());
            var upload = _storageClient.Query<DataSyncBinaryUpload>().Any(p => p.TableName == tableName && p.Key == binary.ReferenceId);

            return upload;
        }

        public void SetVersion(string version)
        {
            _version = version;
        }

        /// <summary>
        /// Data is set to null during serialization so the payload is not repeated inside Dto, then
        /// put back on the caller's object.
        /// </summary>
        private string GenerateDto(IBinarySynchronizable binary)
        {
            var data = binary.Data;
            binary.Data = null;
            var dto = JsonConvert.SerializeObject(binary);
            binary.Data = data;

            return dto;
        }

        /// <summary>
        /// Returns null for an empty queue. It recurses past entries whose stored row no longer
        /// exists, such as cancelled or finished uploads, and marks the row it returns as
        /// InProgress.
        /// </summary>
        private BinaryUploadRequest DequeueUpload()
        {
            if (_queue.Count == 0)
                return null;

            var currentUpload = _queue.Dequeue();

            if (currentUpload != null)
            {
                // Matched by Id, so a row deleted and re-enqueued with a new Id does not revive
                // the old entry.
                var pendingUpload = _storageClient.Query<DataSyncBinaryUpload>().FirstOrDefault(p => p.Id == currentUpload.BinaryUpload.Id);

                if (pendingUpload == null)
                {
                    return DequeueUpload();
                }

                pendingUpload.InProgress = true;
                _storageClient.Update(pendingUpload);
                currentUpload.BinaryUpload = pendingUpload;
            }

            return currentUpload;
        }

        /// <summary>
        /// Serialises the start of uploads through _triggerLock. It is called from the public
        /// trigger and from both completion callbacks.
        /// </summary>
        private void TriggerNextUpload()
        {
            lock (_triggerLock)
            {
                // This guard applies only when ControlUploadQueue is true.
                if (_uploadInProgress && ControlUploadQueue)
                {
                    DataSyncLogger.Log($"Upload already in progress, ignoring call");
                    return;
                }

                if (_queue.Count == 0)
                {
                    DataSyncLogger.Log($"Queue is empty, ignoring call");
                    return;
                }

                // The flag is set before dequeuing and reset below if every remaining entry is
                // skipped, so a stale true cannot block later calls.
                _uploadInProgress = true;

                var binaryUpload = DequeueUpload();

                if (binaryUpload == null)
                {
                    _uploadInProgress = false;
                    return;
                }

                // The key returned by the handler is saved on the row.
                binaryUpload.BinaryUpload.UploadKey = _uploadHandler.TriggerUpload(binaryUpload.BinaryUpload);
                _storageClient.Update(binaryUpload.BinaryUpload);
            }
        }

        /// <summary>
        /// The row is deleted whether the upload completed or was cancelled.
        /// </summary>
        private void HandleUploadSucceeded(object sender, UploadSucceededEventArgs e)
        {
            DataSyncLogger.Log($"Upload finished callback (Cancelled: {e.Cancelled} / Completed: {e.Completed} / Reference Id: {e.DataSyncBinaryUpload.Key} / Image: {e.DataSyncBinaryUpload.FormerFilename}), starting next upload if any");

            _storageClient.Delete(e.DataSyncBinaryUpload);

            if (e.Completed)
            {
                // The uploaded data is recorded only if the local record still exists and the
                // handler supplied a Binary.
                var entry = _storageClient.QueryById(e.DataSyncBinaryUpload.TableName, e.DataSyncBinaryUpload.Key);

                if (entry != null && e.Binary != null)
                {
                    _storageClient.Update(e.Binary, true);
                    // One DataSyncBinaryChanges row per ReferenceId holds the last uploaded data;
                    // it is updated if present, otherwise inserted.
                    var changes = _storageClient.Query<DataSyncBinaryChanges>().FirstOrDefault(p => p.Key == e.Binary.ReferenceId);

                    if (changes != null)
                    {
                        changes.LastData = e.Binary.Data;
                        _storageClient.Update(changes, true);
                    }
                    else
                    {
                        changes = new DataSyncBinaryChanges
                        {
                            Key = e.Binary.ReferenceId,
                            LastData = e.Binary.Data
                        };
                        _storageClient.Insert(changes, true);
                    }
                }
            }

            // Clearing the flag first lets the next call pass the in-progress guard.
            _uploadInProgress = false;
            TriggerNextUpload();
        }

        /// <summary>
        /// Declared async void because it is an event handler, so its exceptions are not returned
        /// to the handler that raised the event.
        /// </summary>
        private async void HandleUploadFailed(object sender, UploadEventArgs e)
        {
            DataSyncLogger.Log($"Error uploading callback, queueing upload again");

            var upload = e.DataSyncBinaryUpload;

            _uploadInProgress = false;

            // A "notfound" error deletes the row with no retry and starts no further upload.
            if (upload.LastError == "notfound")
            {
                _storageClient.Delete(upload);
                return;
            }

            upload.Retries++;
            upload.InProgress = false;

            // An "unauthorized" error refreshes the credentials before the row is saved and
            // requeued.
            if (upload.LastError == "unauthorized")
            {
                await ReAuthenticate((DataSyncBinaryUpload)upload);
            }

            _storageClient.Update(upload);
            // The failed upload goes to the back of the queue, behind any uploads already waiting.
            _queue.Enqueue(new BinaryUploadRequest { BinaryUpload = upload });
            TriggerNextUpload();
        }

        /// <summary>
        /// Builds an info object from the failed upload's stored credentials and has the provider
        /// update it. The resulting values are copied to every other stored row that carried the
        /// same old credentials, and to this upload, with the Authorization header set to the new
        /// token.
        /// </summary>
        private async Task ReAuthenticate(DataSyncBinaryUpload upload)
        {
            var current = new DataSyncAuthenticationInfo
            {
                Username = upload.Username,
                Password = upload.Password,
                Token = upload.Token,
                RefreshToken = upload.RefreshToken
            };

            await _authProvider.UpdateAuthenticationInfoAsync(current);

            // Replace with token info for all non processed
            _storageClient.Query<DataSyncBinaryUpload>()
                .Where(p =>
                    p.Username == upload.Username &&
                    p.Password == upload.Password &&
                    p.Token == upload.Token &&
                    p.RefreshToken == upload.RefreshToken &&
                    p.Id != upload.Id)
                .ToList()
                .ForEach(p =>
                {
                    // Header pairs are copied into a new dictionary before Authorization is
                    // replaced or added.
                    var customHeaders = new Dictionary<string, string>(p.GetCustomHeaders().ToDictionary(x => x.Key, x => x.Value));
                    customHeaders["Authorization"] = current.Token;
                    p.Username = current.Username;
                    p.Password = current.Password;
                    p.Token = current.Token;
                    p.RefreshToken = current.RefreshToken;
                    p.SetCustomHeaders(customHeaders);
                    _storageClient.Update(p);
                });

            // This upload is changed only in memory; HandleUploadFailed saves it after this method
            // returns.
            var customHeadersForCurrent = new Dictionary<string, string>(upload.GetCustomHeaders().ToDictionary(x => x.Key, x => x.Value));
            customHeadersForCurrent["Authorization"] = current.Token;
            upload.Username = current.Username;
            upload.Password = current.Password;
            upload.Token = current.Token;
            upload.RefreshToken = current.RefreshToken;
            upload.SetCustomHeaders(customHeadersForCurrent);
        }

        /// <summary>
        /// Marks the row InProgress in storage as soon as the handler reports the start.
        /// </summary>
        private void HandleUploadStarted(object sender, UploadEventArgs e)
        {
            e.DataSyncBinaryUpload.InProgress = true;
            _storageClient.Update(e.DataSyncBinaryUpload);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes the three event subscriptions made in the constructor.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _uploadHandler.UploadSucceeded -= HandleUploadSucceeded;
                _uploadHandler.UploadFailed -= HandleUploadFailed;
                _uploadHandler.UploadStarted -= HandleUploadStarted;
            }
        }
    }
}
