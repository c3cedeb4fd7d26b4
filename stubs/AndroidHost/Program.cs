// The host's part: what Android does to start the app, headless. On the app's main thread (the main
// looper) it creates the app head's Application class from its Java-side handle and calls OnCreate,
// then starts the launcher activity, whose start-up starts the next one (each is created, started and
// resumed). It prints each page that comes to the front, with its title (again when the title changes),
// and runs until it is killed. It never destroys an activity: the app's MainActivity kills the process
// when it is destroyed.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;
using Page = Xamarin.Forms.Page;

namespace AndroidHost
{
    public static class Program
    {
        private static Page _front;

        public static int Main(string[] args)
        {
            var head = Assembly.Load("TalroNor.Mobile.Droid");
            var applicationType = head.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t)
                                                                        && t.GetCustomAttribute<ApplicationAttribute>() != null);
            if (applicationType == null)
            {
                Console.Error.WriteLine("The app head has no [Application] class in its build yet.");
                return 1;
            }

            HeadlessScreen.FrontPageChanged += (sender, page) => Show(page);
            new Handler(Looper.MainLooper).Post(() =>
            {
                var application = (Application)Activator.CreateInstance(applicationType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
                application.OnCreate();
                application.StartActivity(application.PackageManager.GetLaunchIntentForPackage(application.PackageName));
            });

            Thread.Sleep(Timeout.Infinite);
            return 0;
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
