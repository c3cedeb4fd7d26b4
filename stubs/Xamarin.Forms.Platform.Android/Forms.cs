// Stand-in for the Xamarin.Forms Android backend's start-up: Forms.Init gives the real Xamarin.Forms its
// platform services, device info, idiom, flags, renderers and system styles, headless. Work for the main
// thread and timers run on the Android stand-in's main looper (the one its Handler(Looper.MainLooper)
// posts to), so pages, bindings, navigation, timers and animations run with no screen. Alerts, action
// sheets and prompts wait in HeadlessDialogs for a test's or a driver's answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static IReadOnlyList<string> _flags = new string[0];

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The activity Forms was started from.
        /// </summary>
        public static Context Context { get; private set; }

        public static event EventHandler<ViewInitializedEventArgs> ViewInitialized;

        /// <summary>
        /// Flags take effect at the next Init. (A test process may start the app more than once, so a
        /// second start's flags are taken too.)
        /// </summary>
        public static void SetFlags(params string[] flags)
        {
            _flags = flags.ToArray();
        }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo(activity);
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(_flags);
            if (IsInitialized)
                return;

            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            HeadlessDialogs.Listen();
            IsInitialized = true;
        }

        internal static void SendViewInitialized(VisualElement view, AView nativeView)
        {
            ViewInitialized?.Invoke(nativeView, new ViewInitializedEventArgs { View = view, NativeView = nativeView });
        }
    }

    public class ViewInitializedEventArgs : EventArgs
    {
        public VisualElement View { get; internal set; }

        public AView NativeView { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target)
            : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The platform services on the main looper. A timer runs on it until its callback gives false; the
    /// animation ticker ticks on it every 16 ms while animations run.
    /// </summary>
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly Handler _main = new Handler(Looper.MainLooper);

        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _main.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var delay = (long)interval.TotalMilliseconds;
            void Tick()
            {
                if (callback())
                    _main.PostDelayed(Tick, delay);
            }

            _main.PostDelayed(Tick, delay);
        }

        public Ticker CreateTicker() => new LooperTicker(_main);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Text sizes in device-independent units.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return null;
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(global::Android.App.Application.Context.FilesDir.Path);

        public void OpenUriAction(Uri uri)
        {
            var intent = new Intent(Intent.ActionView).SetData(global::Android.Net.Uri.Parse(uri.ToString()));
            global::Android.App.Application.Context.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
        }

        public void QuitApplication() => (Forms.Context as global::Android.App.Activity)?.Finish();

        /// <summary>
        /// No native view measures anything here.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        private sealed class LooperTicker : Ticker
        {
            private readonly Handler _main;
            private bool _enabled;

            public LooperTicker(Handler main)
            {
                _main = main;
            }

            protected override void EnableTimer()
            {
                _enabled = true;
                _main.PostDelayed(Tick, 16);
            }

            protected override void DisableTimer() => _enabled = false;

            private void Tick()
            {
                if (!_enabled)
                    return;
                SendSignals();
                if (_enabled)
                    _main.PostDelayed(Tick, 16);
            }
        }
    }

    /// <summary>
    /// A phone's screen, from the Android display: its pixels, and the scale that makes them
    /// device-independent units.
    /// </summary>
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        public AndroidDeviceInfo(Context context)
        {
            var metrics = new global::Android.Util.DisplayMetrics();
            ((global::Android.Views.IWindowManager)context.GetSystemService(Context.WindowService)).DefaultDisplay.GetMetrics(metrics);
            PixelScreenSize = new Size(metrics.WidthPixels, metrics.HeightPixels);
            ScalingFactor = metrics.Density;
            ScaledScreenSize = new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize { get; }

        public override Size ScaledScreenSize { get; }

        public override double ScalingFactor { get; }
    }

    /// <summary>
    /// The device styles (title, subtitle, body, caption, list item texts) at the named sizes.
    /// </summary>
    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            Style Text(NamedSize size) => new Style(typeof(Label))
            {
                Setters = { new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) } },
            };

            return new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = Text(NamedSize.Title),
                [Device.Styles.SubtitleStyleKey] = Text(NamedSize.Subtitle),
                [Device.Styles.BodyStyleKey] = Text(NamedSize.Body),
                [Device.Styles.CaptionStyleKey] = Text(NamedSize.Caption),
                [Device.Styles.ListItemTextStyleKey] = Text(NamedSize.Medium),
                [Device.Styles.ListItemDetailTextStyleKey] = Text(NamedSize.Small),
            };
        }
    }

    /// <summary>
    /// The app's isolated storage: a folder of its private files.
    /// </summary>
    internal sealed class FolderStorage : IIsolatedStorageFile
    {
        private readonly string _root;

        public FolderStorage(string root)
        {
            _root = root;
        }

        private string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
