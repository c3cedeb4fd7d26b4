/*
 * Handles watched-list push notifications. A notification with a non-empty subjectAction is turned
 * into a WatchedPerson, which is added to or removed from the watched-list cache according to that
 * action. The watched list page is then reloaded from cache if it is the page showing. Tapping the
 * notification navigates to the watched list on the UI thread.
 */
using Common.Mobile.Core;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Handlers;
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Handlers.iTrak
{
    public class WatchedListNotificationHandler : INotificationHandler
    {
        private readonly IWatchedListData _watchedListData;
        private readonly IItrakRootNavigation _rootNavigation;
        private readonly Common.Mobile.Core.IDeviceManager _deviceManager;

        public WatchedListNotificationHandler(IWatchedListData watchedListData,
            IItrakRootNavigation rootNavigation,
            Common.Mobile.Core.IDeviceManager deviceManager)
        {
            // Each dependency is required, and a null one fails at construction rather than on the
            // first notification.
            _watchedListData = watchedListData ?? throw new ArgumentNullException(nameof(watchedListData));
            _rootNavigation = rootNavigation ?? throw new ArgumentNullException(nameof(rootNavigation));
            _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
        }

        public Task OnNotificationReceivedAsync(IDictionary<string, string> notificationData)
        {
            if ((notificationData == null) || !notificationData.TryGetValue("subjectAction", out string subjectAction) ||
                string.IsNullOrEmpty(subjectAction))
            {
                return Task.CompletedTask;
            }

            // Only the exact names Add and Remove change the cache; any other action still reaches
            // the refresh below.
            var notification = new WatchedPerson(notificationData); 
            if (subjectAction == NotificationAction.Add.ToString())
            {
                _watchedListData.InsertWatchedPersonIntoCache(notification);
            }
            else if (subjectAction == NotificationAction.Remove.ToString())
            {
                _watchedListData.RemoveWatchedPersonFromCache(notification);
            }

            // A flyout's Detail and then a navigation stack's top page are unwrapped to find the
            // visible page.
            Page tabPage = _rootNavigation.CurrentPage;

            if (tabPage is FlyoutPage flyoutTest)
            {
                tabPage = flyoutTest.Detail;
            }

            if (tabPage is NavigationPage nav)
            {
                tabPage = nav.CurrentPage;
            }

            if (tabPage?.BindingContext is WatchedListPageModel watchedListPageModel)
            {
                watchedListPageModel.LoadWatchedListFromCache();
            }

            return Task.CompletedTask;
        }

        public async Task OnNotificationPressedAsync(IDictionary<string, string> notificationData)
        {
            // Navigation runs on the UI thread, with the notification data passed through
            // unchanged.
            await _deviceManager.RunOnUiThreadAsync(async () =>
            {
                await _rootNavigation.GoToWatchedList(notificationData);
            });
        }
    }
}
