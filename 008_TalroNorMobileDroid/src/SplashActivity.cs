/*
 * A launcher activity, shown with the splash theme, that starts MainActivity at once. NoHistory
 * keeps it off the back stack, so going back does not show the splash again.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Droid
{
    [ExcludeFromCodeCoverage]
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/MyTheme.Splash")]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
        }
    }
}
