/*
 * A Firebase messaging service that stores refreshed registration tokens in application settings.
 * It turns each incoming message's data into a local notification and a call to a matching
 * handler.
 */
using Android.App;
using Firebase.Messaging;
using TalroNor.Mobile.Droid.Core;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Droid.Services
{
    [ExcludeFromCodeCoverage]
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MessagingService : FirebaseMessagingService
    {
        public override void OnNewToken(string p0)
        {
            System.Console.WriteLine("New token: " + p0);
            var appSettings = Common.Mobile.Core.Utilities.DI.Get<Common.Mobile.Core.Interfaces.IApplicationSettings>();
            appSettings.Load();

            // Only a change from an existing non-blank token is broadcast. The first token stored,
            // or the same token again, is saved without sending FirebaseTokenUpdated.
            bool shouldNotify = !string.IsNullOrWhiteSpace(appSettings.FirebaseRegistrationToken)
                                && appSettings.FirebaseRegistrationToken != p0;

            appSettings.FirebaseRegistrationToken = p0;
            appSettings.Save();

            if(shouldNotify)
            {
                Xamarin.Forms.MessagingCenter.Send<Common.Mobile.Core.Interfaces.IApplicationSettings>(appSettings, "FirebaseTokenUpdated");
            }
        }

        public override void OnMessageReceived(RemoteMessage p0)
        {
            base.OnMessageReceived(p0);

            var notification = new LocalNotificationImplementation();
            notification.Notify(p0.Data);

            var factory = Common.Mobile.Core.Utilities.DI.Get<Common.Mobile.Forms.Factories.INotificationHandlerFactory>();
            // The handler's asynchronous work is not awaited. When the factory returns no handler
            // for the data, only the local notification is shown.
            factory.Get(p0.Data)?.OnNotificationReceivedAsync(p0.Data);
        }
    }
}
