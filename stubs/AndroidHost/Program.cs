// The host's part: what Android does to start the app, headless, beside the server stand-in the app
// talks to (started in-process on 127.0.0.1). On the app's main thread (the main looper) it creates the
// app head's Application class from its Java-side handle and calls OnCreate, then starts the launcher
// activity, whose start-up starts the next one (each is created, started and resumed). It prints each
// page that comes to the front, with its title (again when the title changes), and runs until it is
// stopped (Ctrl+C). It never destroys an activity: the app's MainActivity kills the process when it is destroyed.
// The app's Prirotix URL setting is pointed at the server stand-in before the start.
// Command line: dotnet run --project stubs/AndroidHost [-- --port 5000]
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Android.Runtime;
using Stubs.Server;
using Xamarin.Forms.Platform.Android;
using Page = Xamarin.Forms.Page;

namespace AndroidHost
{
    public static class Program
    {
        private static Page _front;

        public static int Main(string[] args)
        {
            var port = 5000;
            var portIndex = Array.IndexOf(args, "--port");
            if (portIndex >= 0 && (portIndex + 1 >= args.Length || !int.TryParse(args[portIndex + 1], out port)))
            {
                Console.Error.WriteLine("--port needs a number");
                return 2;
            }

            using var server = ServerStandIn.Start(port);
            Console.WriteLine($"Server stand-in listening on {server.BaseUrl}");

            // The app's Prirotix service is this server too (a setting; TalroNor's and iTrak's URL is typed on the URL setup page).
            var settings = new TalroNor.Mobile.Droid.Core.ApplicationSettingsAndroid();
            settings.Load();
            settings.PrirotixUrl = server.BaseUrl;
            settings.Save();

            HeadlessScreen.FrontPageChanged += (sender, page) => Show(page);
            if (!Start())
            {
                Console.Error.WriteLine("The app head has no [Application] class in its build yet.");
                return 1;
            }

            // Ctrl+C and SIGTERM stop the server stand-in; the process ends once it has stopped.
            server.Stopping.WaitHandle.WaitOne();
            return 0;
        }

        /// <summary>
        /// Starts the app head as Android does (its Application class, then its launcher activity),
        /// on the main looper; false when the head has no Application class.
        /// </summary>
        public static bool Start()
        {
            var head = Assembly.Load("TalroNor.Mobile.Droid");
            var applicationType = head.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t)
                                                                        && t.GetCustomAttribute<ApplicationAttribute>() != null);
            if (applicationType == null)
            {
                return false;
            }

            new Handler(Looper.MainLooper).Post(() =>
            {
                var application = (Application)Activator.CreateInstance(applicationType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
                application.OnCreate();
                application.StartActivity(application.PackageManager.GetLaunchIntentForPackage(application.PackageName));
            });
            return true;
        }

        private static void Show(Page page)
        {
            if (_front != null)
                _front.PropertyChanged -= OnFrontPropertyChanged;
            _front = page;
            page.PropertyChanged += OnFrontPropertyChanged;
            Print(page);
        }

        private static void OnFrontPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Page.Title))
                Print((Page)sender);
        }

        private static void Print(Page page)
        {
            Console.WriteLine($"{page.GetType().FullName} \"{page.Title}\"");
        }
    }
}
