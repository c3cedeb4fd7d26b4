/*
 * Reports, as an already completed task, whether notifications are currently enabled for the app,
 * read through NotificationManagerCompat from the application context; no prompt is shown.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using TalroNor.Mobile.Droid.Services;
using Common.Mobile.Core.Interfaces;
using AndroidApp = Android.App.Application;
using AndroidX.Core.App;

namespace TalroNor.Mobile.Droid.Services
{
    [ExcludeFromCodeCoverage]
    public class RemoteNotificationService : IRemoteNotificationService
    {
        public Task<bool> RequestAccess()
        {
            return Task.FromResult(NotificationManagerCompat.From(AndroidApp.Context).AreNotificationsEnabled());
        }
    }
}
