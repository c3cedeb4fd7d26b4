/*
 * Shows an IBinarySynchronizable media item as an image and downloads its base64 Data on demand
 * through an IDataSyncManager. Three flags drive the UI: pending, downloading and downloaded.
 * Setting one of them true clears the other two, and setting downloaded true builds the image.
 * Download and cancel commands start and stop the transfer, and DownloadCompleted runs as the
 * download task's continuation to pick the next state. Binding new media picks the first state and
 * can attach to a download the manager already has running. The cancellation source is swapped
 * under _synchandle, and state changes made from background work are posted to the main thread.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DigitalMediaImage : ContentView
    {
        #region Properties & Commands

        /// <summary>
        /// Two-way bindable. Each change runs OnDigitalMediaChanged, which chooses the starting
        /// state flag for the new media.
        /// </summary>
        public static readonly BindableProperty DigitalMediaProperty = BindableProperty.Create(
            "DigitalMedia",
            typeof(IBinarySynchronizable),
            typeof(DigitalMediaImage),
            null,
            BindingMode.TwoWay, null,
            new BindableProperty.BindingPropertyChangedDelegate(OnDigitalMediaChanged)
        );

        public IBinarySynchronizable DigitalMedia
        {
            get { return (IBinarySynchronizable)GetValue(DigitalMediaProperty); }
            set { SetValue(DigitalMediaProperty, value); }
        }

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            "Command",
            typeof(ICommand),
            typeof(DigitalMediaImage),
            null,
            BindingMode.TwoWay
        );

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { OnPropertyChanging("Command"); SetValue(CommandProperty, value); OnPropertyChanged("Command"); }
        }

        /// <summary>
        /// Starts true, so a fresh control is in the pending state before any media is bound.
        /// </summary>
        private bool _isPending = true;

        public bool IsPending
        {
            get { return _isPending; }
            set
            {
                OnPropertyChanging("IsPending");
                _isPending = value;
                OnPropertyChanged("IsPending");
                // The setters only cascade when a flag is set true, and they set the other flags
                // false. Those false assignments do not cascade again, so the three setters cannot
                // recurse into each other.
                if (_isPending)
                {
                    IsDownloading = false;
                    IsDownloaded = false;
                    Image = null;
                }
            }
        }

        private bool _isDownloading;

        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                OnPropertyChanging("IsDownloading");
                _isDownloading = value;
                OnPropertyChanged("IsDownloading");
                if (_isDownloading)
                {
                    IsPending = false;
                    IsDownloaded = false;
                }
            }
        }

        private bool _isDownloaded;

        public bool IsDownloaded
        {
            get { return _isDownloaded; }
            set
            {
                OnPropertyChanging("IsDownloaded");
                _isDownloaded = value;
                OnPropertyChanged("IsDownloaded");
                if (_isDownloaded)
                {
                    IsPending = false;
                    IsDownloading = false;

                    // The stream factory decodes Data from base64 each time the source is opened.
                    // Empty or whitespace-only Data falls back to the DefaultImage file.
                    // Downloaded is raised only after Image has been assigned.
                    if (!string.IsNullOrWhiteSpace(DigitalMedia.Data))
                        Image = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(DigitalMedia.Data)));
                    else
                        Image = ImageSource.FromFile(DefaultImage);

                    Downloaded?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private bool _circleTransformation;

        public bool CircleTransformation
        {
            get { return _circleTransformation; }
            set
            {
                // Acts only on an actual change. True adds a circle transformation with arguments
                // 5 and white. False clears every transformation on the cached image, not only the
                // circle.
                if (_circleTransformation != value)
                {
                    _circleTransformation = value;

                    if (_circleTransformation)
                        DigitalMediaCachedImage.Transformations.Add(new CircleTransformation(5, "#FFFFFF"));
                    else
                        DigitalMediaCachedImage.Transformations.Clear();
                }
            }
        }

        private ImageSource _image;

        public ImageSource Image
        {
            get { return _image; }
            set
            {
                OnPropertyChanging("Image");
                _image = value;
                OnPropertyChanged("Image");
                // Asks the cached image view to reload after every assignment, including when the
                // image is set to null from IsPending.
                DigitalMediaCachedImage.ReloadImage();
            }
        }

        /// <summary>
        /// Uses the same text shape that UpdateProgress produces.
        /// </summary>
        private string _downloadProgress = "0.0mb of 0.0mb";

        public string DownloadProgress
        {
            get { return _downloadProgress; }
            set { OnPropertyChanging("DownloadProgress"); _downloadProgress = value; OnPropertyChanged("DownloadProgress"); }
        }

        public string DefaultImage { get; set; } = "default_media.png";
        public ICommand DownloadCommand { get; }
        public ICommand CancelCommand { get; }
        public event EventHandler Downloaded;

        #endregion

        private readonly object _synchandle = new object();
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Assigning a new source cancels the previous one, so starting a new download or attaching
        /// to another media's download stops the old token. Assigning the same instance does
        /// nothing.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource
        {
            get { return _cancellationTokenSource; }
            private set
            {
                if (_cancellationTokenSource == value)
                    return;

                if (_cancellationTokenSource != null)
                    _cancellationTokenSource.Cancel();

                _cancellationTokenSource = value;
            }
        }

        public DigitalMediaImage()
        {
            InitializeComponent();

            DownloadCommand = new Command(ExecuteDownloadCommand);
            CancelCommand = new Command(ExecuteCancelCommand);

            ContentLayout.BindingContext = this;

            if (CircleTransformation)
                DigitalMediaCachedImage.Transformations.Add(new CircleTransformation());
        }

        /// <summary>
        /// Cancels any running transfer under the lock. It then goes back to downloaded when Data
        /// is already present and to pending otherwise.
        /// </summary>
        public void ExecuteCancelCommand()
        {
            lock (_synchandle)
            {
                CancellationTokenSource?.Cancel();
            }

            if (string.IsNullOrEmpty(DigitalMedia.Data))
                Device.BeginInvokeOnMainThread(() => IsPending = true);
            else
                Device.BeginInvokeOnMainThread(() => IsDownloaded = true);
        }

        public void ExecuteDownloadCommand()
        {
            // Returns early when Data is present, because the media is already local.
            if (!string.IsNullOrWhiteSpace(DigitalMedia.Data))
                return;

            var toastService = Common.Mobile.Core.Utilities.DI.Get<Common.Mobile.Core.Services.IToastService>();
            var connectivity = Common.Mobile.Core.Utilities.DI.Get<Plugin.Connectivity.Abstractions.IConnectivity>();
            if (!connectivity.IsConnected)
            {
                toastService.SendToast(Common.Mobile.Core.Enums.ToastNotificationType.Error,
                    Common.Mobile.Resources.NotificationResources.ErrorTitle,
                    Common.Mobile.Resources.NotificationResources.ErrorNotConnectedToTheInternet, 3);
                return;
            }

            var dataSyncManager = Common.Mobile.Core.Utilities.DI.Get<IDataSyncManager>();
            // Refuses to download while the sync manager reports this item as uploading. The user
            // sees an error toast instead.
            if (dataSyncManager.IsUploading(DigitalMedia))
            {
                toastService.SendToast(Common.Mobile.Core.Enums.ToastNotificationType.Error,
                    Common.Mobile.Resources.NotificationResources.ErrorTitle,
                    Common.Mobile.Resources.NotificationResources.ErrorUploadingInBackground, 3);
                return;
            }

            lock (_synchandle)
            {
                // Created under the lock. The setter cancels any source still held from an earlier
                // download.
                CancellationTokenSource = new CancellationTokenSource();
            }

            Device.BeginInvokeOnMainThread(() => IsDownloading = true);
            // Resets the progress text before the first callback arrives. Both values are 0 here,
            // so totalMB uses Size, or 1 byte when Size is null. The "#.0" format shows 0 as ".0".
            UpdateProgress(0, 0);

            // The manager reports progress through UpdateProgress and receives the source so that
            // cancel can stop it. ContinueWith runs DownloadCompleted whatever state the task ends
            // in.
            dataSyncManager
                .DownloadBinary(DigitalMedia.GetType(), DigitalMedia, UpdateProgress, CancellationTokenSource)
                .ContinueWith(DownloadCompleted);
        }

        /// <summary>
        /// No Data and no Version means the item has nothing to fetch, so it goes to downloaded and
        /// shows the default image. No Data with a Version goes to pending. Present Data goes to
        /// downloaded.
        /// </summary>
        public void Refresh()
        {
            if (string.IsNullOrEmpty(DigitalMedia.Data))
            {
                if (DigitalMedia.Version == null)
                    Device.BeginInvokeOnMainThread(() => IsDownloaded = true);
                else
                    Device.BeginInvokeOnMainThread(() => IsPending = true);
            }
            else
                Device.BeginInvokeOnMainThread(() => IsDownloaded = true);
        }

        /// <summary>
        /// Runs as the continuation of both the direct download and the listener attached in
        /// OnDigitalMediaChanged.
        /// </summary>
        private void DownloadCompleted(Task t)
        {
            lock (_synchandle)
            {
                // Clearing the source also calls Cancel on the finished download's source, because
                // the setter cancels the old value.
                CancellationTokenSource = null;
            }

            // IsCompleted is true for faulted and canceled tasks as well, so this branch depends
            // only on Data being present. A faulted task with no Data reaches the next branch.
            // Canceled tasks, and tasks that succeed without Data, fall through to Refresh.
            if (t.IsCompleted && !string.IsNullOrWhiteSpace(DigitalMedia.Data))
            {
                Device.BeginInvokeOnMainThread(() => IsDownloaded = true);
            }
            else if (t.IsFaulted)
            {
                Common.Mobile.Core.Utilities.Logger.Log(t.Exception);

                var toastService = Common.Mobile.Core.Utilities.DI.Get<Common.Mobile.Core.Services.IToastService>();
                Device.BeginInvokeOnMainThread(() => toastService.SendToast(Common.Mobile.Core.Enums.ToastNotificationType.Error,
                    Common.Mobile.Resources.NotificationResources.ErrorTitle,
                    Common.Mobile.Resources.NotificationResources.ErrorServerUnavailable, 3));
                // Returns the control to pending, or to downloaded if Data arrived despite the
                // fault.
                ExecuteCancelCommand();
            }
            else
            {
                Refresh();
            }
        }

        private void UpdateProgress(long total, long current)
        {
            // Worked example: current = 1572864 bytes gives 1.5, so the text is "1.5". Zero gives
            // ".0".
            var currentMB = (current / 1024.0 / 1024.0).ToString("#.0");

            // Size is preferred over the reported total. With no Size, a positive total is used,
            // and otherwise 1 byte, which formats as ".0". For example, Size = 3145728 gives
            // "3.0", so the text reads "1.5mb of 3.0mb".
            var totalMB = ((DigitalMedia?.Size ?? (total > 0 ? total : 1)) / 1024.0 / 1024.0).ToString("#.0");

            Device.BeginInvokeOnMainThread(() => DownloadProgress = currentMB + "mb of " + totalMB + "mb");
        }

        /// <summary>
        /// A null new value leaves the current state and image untouched. The flags are set
        /// directly here, not posted to the main thread.
        /// </summary>
        private static void OnDigitalMediaChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var instance = bindable as DigitalMediaImage;
            if (instance == null)
                return;

            if (newValue is IBinarySynchronizable newDigitalMedia)
            {
                if (string.IsNullOrEmpty(newDigitalMedia.Data))
                {
                    // Without Data or a Version there is nothing to fetch, so the default image is
                    // shown.
                    if (newDigitalMedia.Version == null)
                        instance.IsDownloaded = true;
                    else
                    {
                        var dataSyncManager = Common.Mobile.Core.Utilities.DI.Get<IDataSyncManager>();
                        // When the manager is already downloading this item, the control shows
                        // progress by attaching to that download rather than starting a new one.
                        if (dataSyncManager.IsDownloading(newDigitalMedia))
                        {
                            instance.IsDownloading = true;

                            lock (instance._synchandle)
                            {
                                // Returns a task to continue with and hands back a token through
                                // out. Storing the token under the lock lets ExecuteCancelCommand
                                // cancel the shared download. It also cancels any source held for
                                // earlier media.
                                dataSyncManager
                                    .ListenToDownloadEvents(newDigitalMedia, instance.UpdateProgress, out var token)
                                    .ContinueWith(instance.DownloadCompleted);

                                instance.CancellationTokenSource = token;
                            }
                        }
                        else
                        {
                            instance.IsPending = true;
                        }
                    }

                }
                else
                {
                    instance.IsDownloaded = true;
                }
            }
        }
    }
}
