/*
 * Runs queued file uploads inside an Android foreground service and reports each result through
 * Xamarin.Forms MessagingCenter. OnStartCommand reads one upload from the intent extras and queues
 * it, or reports it as failed while the service is stopping. On the first start it also shows the
 * foreground notification, and each start posts the service to the handler so Run fires about a
 * second later. Run takes tasks off the queue one at a time, posts each file as multipart form
 * data while showing progress in the notification, and stops the service when the queue is empty.
 * Cancel messages set the matching task's token, and _uploadLock guards the running, started and
 * destroyed flags.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidX.Core.App;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using Xamarin.Forms;

namespace Melberel.DataSync.Client
{
    [Service]
    public class BackgroundUploadService : Service, Java.Lang.IRunnable
    {
        /// <summary>
        /// One client serves every upload, and SetupCustomHeaders rewrites its default headers per
        /// task, so a header set for one task stays on later requests unless a later task names it
        /// again.
        /// </summary>
        private readonly System.Net.Http.HttpClient _httpClient = new System.Net.Http.HttpClient();
        /// <summary>
        /// A concurrent queue, because OnStartCommand adds tasks while Run removes them.
        /// </summary>
        private readonly ConcurrentQueue<UploadTask> _pendingUploads = new ConcurrentQueue<UploadTask>();

        /// <summary>
        /// Property to access background upload customization options
        /// </summary>
        public static BackgroundUploadConfiguration Configuration { get; } = new BackgroundUploadConfiguration();

        /// <summary>
        /// Shared by StartForeground, NotifyUser and OnDestroy, so every update replaces the same
        /// notification and the cancel removes it.
        /// </summary>
        public const int UPLOAD_SERVICE_RUNNING_NOTIFICATION_ID = 123456;

        /// <summary>
        /// Extra keys the caller must use when filling the start intent; OnStartCommand reads
        /// exactly these seven.
        /// </summary>
        public const string BUNDLE_DIGITALMEDIAID_KEY = "DigitalMediaId";
        public const string BUNDLE_FILEPATH_KEY = "FilePath";
        public const string BUNDLE_TITLE_KEY = "Title";
        public const string BUNDLE_DTO_KEY = "Dto";
        public const string BUNDLE_URL_KEY = "Url";
        public const string BUNDLE_HEADERS_KEY = "Headers";
        public const string BUNDLE_DTOTYPE_KEY = "DtoType";
        public const string TAG = "REXMOBILE_DIGITALMEDIA_UPLOAD";

        /// <summary>
        /// Started is sent with no payload, succeeded and failed carry the UploadTask, and
        /// cancelled is received with the upload id.
        /// </summary>
        public const string MESSAGE_UPLOAD_STARTED = "UploadStarted";
        public const string MESSAGE_UPLOAD_SUCCEEDED = "UploadSucceeded";
        public const string MESSAGE_UPLOAD_FAILED = "UploadFailed";
        public const string MESSAGE_UPLOAD_CANCELLED = "UploadCancelled";
        /// <summary>
        /// Set to true on the intent that opens CallbackActivity from the notification.
        /// </summary>
        public const string EXTRA_NAME = "backgroundUpload";

        private Handler _handler;
        private NotificationCompat.Builder _notification;
        private readonly object _uploadLock = new object();
        /// <summary>
        /// Starts true so the first OnStartCommand registers the foreground service;
        /// RegisterForegroundService clears it and OnDestroy sets it again, so a repeated OnDestroy
        /// returns early.
        /// </summary>
        private bool _isDestroyed = true;
        private bool _isRunning;
        private bool _isStarted;
        /// <summary>
        /// Set when VerifyPendingUploads stops the service; the next OnStartCommand rejects its
        /// upload and clears the flag, so the start after that queues normally.
        /// </summary>
        private bool _isBeingStopped;
        /// <summary>
        /// Last percentage drawn, so NotifyUser can skip updates that would not change the bar.
        /// </summary>
        private int _lastCurrentProgress;

        /// <summary>
        /// The task being uploaded; CancelUpload checks it before the queue.
        /// </summary>
        private UploadTask _currentUploadTask;

        public override void OnCreate()
        {
            base.OnCreate();
            Log.Info(TAG, "OnCreate: the service is initializing.");

            // Schedules Run; OnDestroy removes any callbacks still pending.
            _handler = new Handler();

            // Receives the upload id to cancel; the subscription is removed in OnDestroy.
            MessagingCenter.Subscribe<BackgroundUploadHandler, int>(this, MESSAGE_UPLOAD_CANCELLED, CancelUpload);
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            MessagingCenter.Send(this, MESSAGE_UPLOAD_STARTED);
            // A Bundle returns 0 for a missing int key and null for a missing string key, so
            // incomplete extras produce a task with those defaults.
            var b = intent.Extras;

            var upload = new UploadTask
            {
                Id = b.GetInt(BUNDLE_DIGITALMEDIAID_KEY),
                Url = b.GetString(BUNDLE_URL_KEY),
                Title = b.GetString(BUNDLE_TITLE_KEY),
                FilePath = b.GetString(BUNDLE_FILEPATH_KEY),
                Headers = b.GetString(BUNDLE_HEADERS_KEY),
                DtoJson = b.GetString(BUNDLE_DTO_KEY),
                DtoType = b.GetString(BUNDLE_DTOTYPE_KEY)
            };

            // An upload that arrives after the service decided to stop is not queued; the failure
            // message lets the caller retry it.
            if (_isBeingStopped)
            {
                _isBeingStopped = false;

                Log.Info(TAG, $"OnStartCommand: Service being stopped - Sending fail message  for {b.GetInt(BUNDLE_DIGITALMEDIAID_KEY)} to be retried");

                SendFailedMessage(upload, "Service was stopping. Unable to Enqueue Upload");
            }
            else
            {
                Log.Info(TAG, $"OnStartCommand: Enqueuing Upload  task for {b.GetInt(BUNDLE_DIGITALMEDIAID_KEY)} background FileUpload");
                _pendingUploads.Enqueue(upload);

            }

            // Only a start on a fresh or destroyed instance shows the foreground notification.
            if (!_isStarted && _isDestroyed)
            {
                Log.Info(TAG, "OnStartCommand: Starting ForegroundService for background FileUpload");
                RegisterForegroundService();
            }

            // Every start posts Run again; posts that fire while a drain is in progress return at
            // once on the _isRunning check.
            _handler.PostDelayed(this, 1000);
            // RedeliverIntent makes Android restart the service with this intent if the process is
            // killed before the start finishes.
            return StartCommandResult.RedeliverIntent;
        }

        public override void OnDestroy()
        {
            // Lets teardown happen only once per registration.
            lock (_uploadLock)
            {
                if (_isDestroyed) return;
                _isDestroyed = true;
            }

            Log.Info(TAG, "Destroying ForegroundService for background FileUpload");
            MessagingCenter.Unsubscribe<BackgroundUploadHandler, int>(this, MESSAGE_UPLOAD_CANCELLED);
            _handler.RemoveCallbacks(this);

            var nm = (NotificationManager)GetSystemService(NotificationService);
            nm.Cancel(UPLOAD_SERVICE_RUNNING_NOTIFICATION_ID);

            base.OnDestroy();
            _isRunning = false;
            _isStarted = false;
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        /// <summary>
        /// Handler entry point. The lock makes sure only one drain loop runs, even when several
        /// delayed posts fire.
        /// </summary>
        public async void Run()
        {
            lock (_uploadLock)
            {
                if (_isRunning) return;
                _isRunning = true;
            }

            // The loop ends as soon as the queue reads empty; VerifyPendingUploads then decides
            // whether to stop.
            while (_pendingUploads.Count > 0)
            {
                // The task is dequeued into the field so CancelUpload can find the upload in
                // flight.
                if (!_pendingUploads.TryDequeue(out _currentUploadTask))
                {
                    await Task.Delay(5000);
                }
                else
                {
                    // A task cancelled while it waited is dropped without any failure message.
                    if (_currentUploadTask.CancellationToken.IsCancellationRequested)
                    {
                        Log.Debug(TAG, "Upload cancelled");
                        continue;
                    }

                    var file = new FileInfo(_currentUploadTask.FilePath);

                    // A missing file is reported as failed and the loop moves on to the next task.
                    if (!file.Exists)
                    {
                        SendFailedMessage(_currentUploadTask, "File does not exist");
                        continue;
                    }

                    try
                    {
                        await UploadFile(file);
                    }
                    catch (TaskCanceledException ex)
                    {
                        if (_currentUploadTask.CancellationToken.IsCancellationRequested)
                        {
                            Log.Debug(TAG, "Upload cancelled");
                            continue;
                        }

                        // Send a failed result back to the application
                        SendFailedMessage(_currentUploadTask, ex.ToString());

                        // Another exception happened during the upload process
                        Log.Debug(TAG, $"Error uploading {ex}");
                        continue;
                    }
                    catch (Exception ex)
                    {
                        // Send a failed result back to the application
                        SendFailedMessage(_currentUploadTask, ex.ToString());
                        // Another exception happened during the upload process
                        Log.Debug(TAG, $"Error uploading {ex}");
                        continue;
                    }
                }
            }

            // The flag is released before the stop check so that a later posted Run can start a
            // new drain.
            lock (_uploadLock)
            {
                _isRunning = false;
            }

            VerifyPendingUploads();
        }

        private void VerifyPendingUploads()
        {
            // StopForeground(true) also removes the notification; after StopSelf, the next
            // OnStartCommand is treated as arriving during the stop.
            if (_pendingUploads.Count == 0)
            {
                //Cancel and Stop Foreground Service
                _isBeingStopped = true;
                Log.Debug(TAG, "FOREGROUND SERVICE BEING STOPPED");
                StopForeground(true);
                StopSelf();
            }
        }

        /// <summary>
        /// Sends the file under "blob" and the DTO JSON under "dto". On success it deserializes the
        /// reply as DtoType and copies Version and UpdatedAt into the task before sending the
        /// success message; on a non-success status it reports a failure reason.
        /// </summary>
        private async Task UploadFile(FileInfo file)
        {
            // The count excludes the current task, hence the +1: the current task plus two queued
            // ones reads "(3 files left)".
            var notificationTitle = $"Uploading {_currentUploadTask.Title} in background ({_pendingUploads.Count + 1} files left)";

            if (_pendingUploads.Count == 0)
            {
                notificationTitle = $"Uploading {_currentUploadTask.Title} in background ({_pendingUploads.Count + 1} file left)";
            }

            // Notify to user
            NotifyUser(notificationTitle, 100, 0);

            // Prepare blob
            var content = new MultipartFormDataContent();

            // Reads the file in 8192-byte chunks; each chunk passes a percentage that NotifyUser
            // draws only when it changes.
            content.Add(new ProgressableStreamContent(file.OpenRead(), 8192, (current) =>
            {
                NotifyUser(null, 100, current);
            }), "blob", file.Name);
            content.Add(new StringContent(_currentUploadTask.DtoJson), "dto");

            SetupCustomHeaders(_currentUploadTask);

            // Send to server
            var response = await _httpClient.PostAsync(_currentUploadTask.Url, content, _currentUploadTask.CancellationToken.Token);

            // Check response
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadAsStringAsync();
                // The reply must deserialize to the DtoType type and implement
                // IBinarySynchronizable, and UpdatedAt must have a value for .Value to succeed.
                var updatedModel = (IBinarySynchronizable)JsonConvert.DeserializeObject(result, _currentUploadTask.GetDtoType());
                _currentUploadTask.Version = updatedModel.Version;
                _currentUploadTask.UpdatedAt = updatedModel.UpdatedAt.Value;
                SendSuccessMessage(_currentUploadTask);
            }
            else
            {
                // HTTP error
                var reason = response.ReasonPhrase?.ToLower();

                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    reason = "unauthorized";
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    reason = "notfound";
                }

                // Send a failed result back to the application
                SendFailedMessage(_currentUploadTask, reason);
            }
        }

        private void RegisterForegroundService()
        {
            // The lock makes registration run once until OnDestroy clears _isStarted.
            lock (_uploadLock)
            {
                if (_isStarted) return;
                _isStarted = true;
            }

            Log.Debug(TAG, "REGISTERING & STARTING FOREGROUND SERVICE");

            _notification = new NotificationCompat.Builder(this);

            PendingIntent pendingIntent = null;

            if (Configuration.CallbackActivity == null)
            {
                Log.Warn(TAG, "NO CALLBACK ACTIVITY WAS DEFINED FOR BACKGROUND UPLOAD");
            }
            else
            {
                var resultIntent = new Intent(this, Configuration.CallbackActivity);
                resultIntent.SetFlags(ActivityFlags.FromBackground);
                resultIntent.PutExtra(EXTRA_NAME, true);

                // With request code 1 and UpdateCurrent, an existing pending intent for the same
                // activity has its extras replaced.
                pendingIntent = PendingIntent.GetActivity(this, 1, resultIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
            }

            if ((int)Build.VERSION.SdkInt >= 0x0001A)
            {
                // Create notification channel on versions >= 26
                var packageName = Android.App.Application.Context.PackageName;
                var chanId = $"{packageName}.backgroundUpload";
                var nm = (NotificationManager)Android.App.Application.Context.GetSystemService(NotificationService);
                // Deleting first and then recreating the channel applies the current name and
                // importance at each registration.
                nm.DeleteNotificationChannel(chanId);

                var chan = new
                  NotificationChannel(chanId,
                  "Background Upload",
                  NotificationImportance.Low);

                nm.CreateNotificationChannel(chan);
                _notification = _notification.SetChannelId(chanId);
            }

            // Shows an indeterminate bar until UploadFile sets a title and NotifyUser draws real
            // progress.
            _notification = _notification.SetContentTitle("Queueing uploads in background")
              .SetProgress(100, 0, true);

            if (pendingIntent != null)
            {
                _notification = _notification.SetContentIntent(pendingIntent);
            }

            // A value of 0 means no icon was configured, and the builder is then left without a
            // small icon.
            if (Configuration.NotificationIcon != 0)
            {
                _notification = _notification.SetSmallIcon(Configuration.NotificationIcon);
            }

            if (!string.IsNullOrWhiteSpace(Configuration.NotificationMessage))
            {
                _notification = _notification.SetContentText(Configuration.NotificationMessage);
            }

            // Ongoing keeps the user from swiping the notification away while uploads run.
            _notification = _notification.SetOngoing(true);

            StartForeground(UPLOAD_SERVICE_RUNNING_NOTIFICATION_ID, _notification.Build());
            _isDestroyed = false;
        }

        private void SetupCustomHeaders(UploadTask uploadTask)
        {
            // The task's headers are a JSON dictionary; a null or blank string yields no headers.
            var convertedHeaders = DataSyncBinaryUpload.ConvertCustomHeaders(uploadTask.Headers);

            foreach (var header in convertedHeaders)
            {
                // The old value is removed first so the new value replaces it rather than being
                // added to it.
                if (_httpClient.DefaultRequestHeaders.Contains(header.Key))
                {
                    _httpClient.DefaultRequestHeaders.Remove(header.Key);
                }
                _httpClient.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        /// <summary>
        /// Only sets the token. A cancelled upload in flight aborts PostAsync, and Run catches that
        /// silently; a queued task stays in the queue and is skipped when Run dequeues it.
        /// </summary>
        private void CancelUpload(BackgroundUploadHandler sender, int uploadId)
        {
            // Check if it is being uploaded
            if (_currentUploadTask?.Id == uploadId)
            {
                _currentUploadTask.CancellationToken.Cancel();
                return;
            }

            // Check if it is on the waiting list
            var waiting = _pendingUploads.ToArray();
            foreach (var task in waiting)
            {
                // We just need to cancel it.
                // VerifyPendingUploads will take care of stopping the service if it is necessary
                if (task.Id == uploadId)
                {
                    task.CancellationToken.Cancel();
                }
            }
        }

        /// <summary>
        /// A null or blank title leaves the current title unchanged, so progress callbacks pass
        /// null and update only the bar.
        /// </summary>
        private void NotifyUser(string title, int maxProgress = 100, int currentProgress = 0, bool indeterminate = false)
        {
            var shouldNotify = false;

            if (!string.IsNullOrWhiteSpace(title))
            {
                _notification = _notification.SetContentTitle(title);
                shouldNotify = true;
            }

            // With a 100 MB file and 8192-byte chunks, about 12800 reads share 101 percentages, so
            // most reads skip the notify; with a 1 MB file, each chunk adds about 0.78 percent, so
            // most reads notify.
            if (_lastCurrentProgress != currentProgress)
            {
                // Avoid too many notifications when it changes too fast
                _notification = _notification.SetProgress(maxProgress, currentProgress, indeterminate);
                _lastCurrentProgress = currentProgress;
                shouldNotify = true;
            }

            if (shouldNotify)
            {
                var nm = (NotificationManager)GetSystemService(NotificationService);
                nm?.Notify(UPLOAD_SERVICE_RUNNING_NOTIFICATION_ID, _notification.Build());
            }
        }

        private void SendFailedMessage(UploadTask uploadTask, string error)
        {
            // Receivers read the reason from the task itself, so it is set before sending.
            uploadTask.LastError = error;

            MessagingCenter.Send(this, MESSAGE_UPLOAD_FAILED, uploadTask);
        }

        private void SendSuccessMessage(UploadTask uploadTask)
        {
            // Cleared so a task that failed earlier does not carry a stale error.
            uploadTask.LastError = string.Empty;

            // Send a success result back to the application
            MessagingCenter.Send(this, MESSAGE_UPLOAD_SUCCEEDED, uploadTask);
        }

        /// <summary>
        /// Setters are internal, so only this assembly fills tasks; each task has its own
        /// CancellationTokenSource.
        /// </summary>
        public class UploadTask
        {
            public int Id { get; internal set; }
            public string LastError { get; internal set; }
            public string Url { get; internal set; }
            public string Title { get; internal set; }
            public string FilePath { get; internal set; }
            public string Headers { get; internal set; }
            public string DtoJson { get; internal set; }
            public byte[] Version { get; internal set; }
            public string DtoType { get; internal set; }
            public DateTime UpdatedAt { get; internal set; }

            public Type GetDtoType()
            {
                // Type.GetType needs an assembly-qualified name unless the type is in the calling
                // assembly or mscorlib; otherwise it returns null.
                return Type.GetType(DtoType);
            }

            public CancellationTokenSource CancellationToken { get; } = new CancellationTokenSource();
        }

        /// <summary>
        /// HttpContent that copies a stream in fixed-size chunks and reports the cumulative
        /// percentage after each read, before that chunk is written.
        /// </summary>
        internal class ProgressableStreamContent : HttpContent
        {
            private const int DefaultBufferSize = 4096;
            private readonly Stream _content;
            private readonly int _bufferSize;
            private readonly Action<int> _progressAction;
            private bool _contentConsumed;

            public ProgressableStreamContent(Stream content, Action<int> progressAction)
              : this(content, DefaultBufferSize, progressAction)
            { }

            public ProgressableStreamContent(Stream content, int bufferSize, Action<int> progressAction)
            {
                // A zero or negative buffer size is rejected, because reads into it could never
                // make progress.
                if (bufferSize <= 0)
                    throw new ArgumentOutOfRangeException(nameof(bufferSize));

                _content = content ?? throw new ArgumentNullException(nameof(content));
                _bufferSize = bufferSize;
                _progressAction = progressAction;
            }

            protected override Task SerializeToStreamAsync(Stream stream, System.Net.TransportContext context)
            {
                PrepareContent();

                // The copy runs synchronously on a thread-pool thread, and the source stream is
                // disposed when it ends.
                return Task.Run(() =>
                {
                    var buffer = new byte[_bufferSize];
                    // Stored as a double so the division is floating point: 4096 of 10000 bytes
                    // gives 40.96, which rounds to 41. An empty stream stops at the first read and
                    // reports nothing.
                    double size = _content.Length;
                    var uploaded = 0;

                    using (_content)
                        while (true)
                        {
                            var length = _content.Read(buffer, 0, buffer.Length);
                            if (length <= 0) break;

                            uploaded += length;
                            var current =
                                Convert.ToInt32(uploaded / size * 100);
                            _progressAction.Invoke(current);

                            stream.Write(buffer, 0, length);
                        }

                });
            }

            /// <summary>
            /// Reports the stream length as Content-Length, which requires a stream that supports
            /// Length.
            /// </summary>
            protected override bool TryComputeLength(out long length)
            {
                length = _content.Length;
                return true;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    _content.Dispose();
                base.Dispose(disposing);
            }

            private void PrepareContent()
            {
                // A second serialization rewinds a seekable stream and throws for any other
                // stream.
                if (_contentConsumed)
                {
                    if (_content.CanSeek)
                        _content.Position = 0;
                    else
                        throw new InvalidOperationException("SR.net_http_content_stream_already_read");
                }

                _contentConsumed = true;
            }
        }
    }
}
