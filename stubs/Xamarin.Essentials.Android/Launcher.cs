// Stand-in for the Android implementation of Xamarin.Essentials' Launcher (the netstandard build served
// here throws for it). Compiled into 003, 004 and 015, where it takes the place of the package's class
// for their calls (003's DeviceManager.OpenUriAsync, 004's contact-sales pages, 015's login links);
// internal there, so the parts that reference both keep seeing only the package's. As on Android, the
// URI is opened by starting an activity for a view intent on it: a link, the dialer (tel:), mail
// (mailto:), a map (geo:).
using System;
using System.Threading.Tasks;
using Android.Content;

namespace Xamarin.Essentials
{
    internal static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.OriginalString));
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask | ActivityFlags.LaunchAdjacent);
            Android.App.Application.Context.StartActivity(intent);
            return Task.CompletedTask;
        }
    }
}
