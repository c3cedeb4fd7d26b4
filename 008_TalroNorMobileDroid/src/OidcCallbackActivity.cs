using System;
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace TalroNor.Mobile.Droid
{
    /// <summary>
    /// Receives the sign-in redirect from the browser tab and hands its URL to the waiting login
    /// (ChromeCustomTabsBrowser), then closes, so the app's activity comes back to the front.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "com.melberel.mobile")]
    public class OidcCallbackActivity : Activity
    {
        /// <summary>
        /// Raised with the redirect URL, or with null when the tab was closed without one.
        /// </summary>
        public static event Action<string> Callbacks;

        public static void RaiseCallbacks(string url)
        {
            Callbacks?.Invoke(url);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RaiseCallbacks(Intent?.DataString);
            Finish();
        }
    }
}
