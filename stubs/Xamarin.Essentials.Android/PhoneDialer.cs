// Stand-in for the Android implementation of Xamarin.Essentials' PhoneDialer (the netstandard build served
// here throws for it). Compiled into 009, where it takes the place of the package's class for its call
// (a dynamic form's phone-number field); internal there, as Launcher.cs is in 003, 004 and 015. As on
// Android, the number is dialled by starting an activity for a dial intent on a tel: URI: the dialer
// opens with the number and the user places the call. Headless the number is passed as given; Android
// first formats it for the device's country.
using System;
using Android.Content;

namespace Xamarin.Essentials
{
    internal static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));

            var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse($"tel:{number}"));
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
