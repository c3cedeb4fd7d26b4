/*
 * Hands the sync layer's binary uploads to an Android background service and turns the service's
 * progress messages back into events. TriggerUpload decodes the record's base64 data into a
 * temporary file, packs the upload details into a Bundle and starts BackgroundUploadService,
 * returning the record Id as the upload identifier. The service reports back over MessagingCenter.
 * Each handler looks the record up again in sync storage by the task's Id and raises the matching
 * event, or stays silent if no such record is stored. Cancellation goes the other way as an
 * "UploadCancelled" message, and Dispose removes the subscriptions made in the constructor.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Melberel.DataSync.Client
{
    public sealed class BackgroundUploadHandler : IDataSyncUploadHandler, IDisposable
    {
        private readonly IDataSyncManager _dataSyncManager;

        public BackgroundUploadHandler(IDataSyncManager dataSyncManager)
        {
            _dataSyncManager = dataSyncManager;
            // Only messages whose sender type is BackgroundUploadService and whose payload is an
            // UploadTask reach these handlers.
            MessagingCenter.Subscribe<BackgroundUploadService, BackgroundUploadService.UploadTask>(this, "UploadStarted", HandleUploadStarted);
            MessagingCenter.Subscribe<BackgroundUploadService, BackgroundUploadService.UploadTask>(this, "UploadSucceeded", HandleUploadSucceeded);
            MessagingCenter.Subscribe<BackgroundUploadService, BackgroundUploadService.UploadTask>(this, "UploadFailed", HandleUploadFailed);
        }

        #region IDataSyncUploadHandler Members

        public string TriggerUpload(IDataSyncBinaryUpload dataSyncBinaryUpload)
        {
            var filename = dataSyncBinaryUpload.FormerFilename;
            // For Id 42 and FormerFilename "a.pdf", the file goes to the temp folder under
            // "42/a.pdf".
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), dataSyncBinaryUpload.Id.ToString(), filename);
            var base64EncodedData = dataSyncBinaryUpload.Data;
            // Invalid base64 throws here, before any directory or file is created and before the
            // service starts.
            var bytes = Convert.FromBase64String(base64EncodedData);
            // The path depends on the record Id and FormerFilename, so only a later trigger for the
            // same record replaces its temporary file.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            File.WriteAllBytes(path, bytes);

            // These keys are what the started service receives; Title falls back to the filename
            // when it is null.
            var bundle = new Bundle();
            bundle.PutString("Url", dataSyncBinaryUpload.Url);
            bundle.PutString("Title", dataSyncBinaryUpload.Title ?? filename);
            bundle.PutString("Dto", dataSyncBinaryUpload.Dto);
            bundle.PutString("FilePath", path);
            bundle.PutString("Headers", dataSyncBinaryUpload.CustomHeaders);
            bundle.PutString("DtoType", dataSyncBinaryUpload.DtoType);
            bundle.PutInt("DigitalMediaId", dataSyncBinaryUpload.Id);

            StartForegroundServiceCompat<BackgroundUploadService>(Android.App.Application.Context, bundle);

            // The caller gets the record Id as text, the same value the handlers later match
            // against.
            return dataSyncBinaryUpload.Id.ToString();
        }

        public Task CancelUploadAsync(IDataSyncBinaryUpload dataSyncBinaryUpload)
        {
            // Cancelling only publishes the record Id with this handler as sender. The returned
            // task is already complete and does not wait for the upload to stop.
            MessagingCenter.Send(this, "UploadCancelled", dataSyncBinaryUpload.Id);

            return Task.FromResult(true);
        }

        #endregion IDataSyncUploadHandler Members

        public event EventHandler<UploadSucceededEventArgs> UploadSucceeded;
        public event EventHandler<UploadEventArgs> UploadFailed;
        public event EventHandler<UploadEventArgs> UploadStarted;

        #region Private Methods

        private void HandleUploadStarted(BackgroundUploadService obj, BackgroundUploadService.UploadTask uploadTask)
        {
            var uploadId = uploadTask.Id;
            // If the record was removed from storage meanwhile, no event is raised.
            var dataSyncBinaryUpload = _dataSyncManager.Configuration.Storage.Query<DataSyncBinaryUpload>().FirstOrDefault(p => p.Id == uploadId);
            if (dataSyncBinaryUpload != null)
            {
                UploadStarted?.Invoke(this, new UploadEventArgs(dataSyncBinaryUpload));
            }
        }

        private void HandleUploadSucceeded(BackgroundUploadService obj, BackgroundUploadService.UploadTask uploadTask)
        {
            var uploadId = uploadTask.Id;
            var dataSyncBinaryUpload = _dataSyncManager.Configuration.Storage.Query<DataSyncBinaryUpload>().FirstOrDefault(p => p.Id == uploadId);
            if (dataSyncBinaryUpload != null)
            {
                // The DTO is rebuilt from the JSON and type carried by the task. The cast throws
                // if that type does not implement IBinarySynchronizable. Version and UpdatedAt
                // come from the task, and Data comes from the stored record, so the event carries
                // the base64 content.
                var dto = (IBinarySynchronizable)JsonConvert.DeserializeObject(uploadTask.DtoJson, uploadTask.GetDtoType());
                dto.Version = uploadTask.Version;
                dto.UpdatedAt = uploadTask.UpdatedAt;

                dto.Data = dataSyncBinaryUpload.Data;

                UploadSucceeded?.Invoke(this, new UploadSucceededEventArgs(dataSyncBinaryUpload, dto) { Completed = true, Cancelled = false });
            }
        }

        private void HandleUploadFailed(BackgroundUploadService obj, BackgroundUploadService.UploadTask uploadTask)
        {
            var uploadId = uploadTask.Id;
            var dataSyncBinaryUpload = _dataSyncManager.Configuration.Storage.Query<DataSyncBinaryUpload>().FirstOrDefault(p => p.Id == uploadId);
            if (dataSyncBinaryUpload != null)
            {
                // The error is set on the queried record instance only; nothing here writes it
                // back to storage.
                dataSyncBinaryUpload.LastError = uploadTask.LastError;
                UploadFailed?.Invoke(this, new UploadEventArgs(dataSyncBinaryUpload));
            }
        }

        private static void StartForegroundServiceCompat<T>(Android.Content.Context context, Android.OS.Bundle args = null) where T : Service
        {
            var intent = new Intent(context, typeof(T));
            if (args != null)
                intent.PutExtras(args);

            // From API level 26, a service started with StartForegroundService must call
            // StartForeground soon after starting, or the system stops the app. Older versions use
            // a plain StartService.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                context.StartForegroundService(intent);
            }
            else
            {
                context.StartService(intent);
            }
        }

        /// <summary>
        /// Only the message subscriptions are released. There is no finalizer, so the false branch
        /// never does any work.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                MessagingCenter.Unsubscribe<BackgroundUploadService, BackgroundUploadService.UploadTask>(this, "UploadStarted");
                MessagingCenter.Unsubscribe<BackgroundUploadService, BackgroundUploadService.UploadTask>(this, "UploadSucceeded");
                MessagingCenter.Unsubscribe<BackgroundUploadService, BackgroundUploadService.UploadTask>(this, "UploadFailed");
            }
        }

        #endregion Private Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
