// Stand-in for the Android backend's activity: it loads the Xamarin.Forms application and passes the
// activity's lifecycle to it (started when loaded, asleep while paused, resumed after). The tab bar and
// toolbar layouts are kept; nothing is inflated headless. Back goes to the page in front first.
using System;
using Android.OS;
using Android.Runtime;
using FormsApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private FormsApplication _application;
        private bool _paused;

        public FormsAppCompatActivity()
        {
        }

        protected FormsAppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(FormsApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            FormsApplication.SetCurrentApplication(application);
            HeadlessScreen.Show(application);
            application.SendStart();
        }

        protected override void OnPause()
        {
            base.OnPause();
            _paused = true;
            _application?.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!_paused)
                return;
            _paused = false;
            _application?.SendResume();
        }

        public override void OnBackPressed()
        {
            if (HeadlessScreen.FrontPage?.SendBackButtonPressed() == true)
                return;
            base.OnBackPressed();
        }
    }
}
