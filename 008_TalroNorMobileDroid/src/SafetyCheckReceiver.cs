/*
 * Shows a safety-check notification only when the app is not in the foreground and the
 * safety-check page is not already open; in every other case the broadcast is ignored. Foreground
 * state is read from the importance of this process.
 */
using Android.App;
using Android.Content;
using Android.OS;
using TalroNor.Mobile.Droid.Core;
using TalroNor.Mobile.Forms.Base;
using Common.Mobile.Resources;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Droid
{
    [ExcludeFromCodeCoverage]
    [BroadcastReceiver]
    public class SafetyCheckReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if(!IsAppInBackground() || TalroNorBasePageModel.IsSafetyCheckPageOpen) // check if app is in background to just notify user if necessary
            {
                return;
            }
            var notification = new LocalNotificationImplementation();

            notification.NotifySafetyCheck(NotificationResources.SafetyCheckTitle, NotificationResources.SafetyCheckMessage,true,true);
        }

        private bool IsAppInBackground()
        {
            var appProcessInfo = new ActivityManager.RunningAppProcessInfo();
            // GetMyMemoryState fills the passed info object in place. Any importance other than
            // Foreground, such as visible or service, counts as background here.
            ActivityManager.GetMyMemoryState(appProcessInfo);
            return appProcessInfo.Importance != Importance.Foreground;
        }
    }
}
