/*
 * Handles low-battery notifications. Receiving one does nothing, while tapping it asks the page
 * currently shown by root navigation to display its low-battery prompt, marshalled onto the UI
 * thread through the device manager. This works only if that page's binding context implements
 * ILowBatteryModeHandler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Handlers;
using Xamarin.Forms;

namespace Prirotix.Mobile.Forms.Handlers
{
    public class LowBatteryNotificationHandler : INotificationHandler
    {
        public const string ID = "LowBatteryNotification";

        private readonly IRootNavigation _rootNavigation;
        private readonly IDeviceManager _deviceManager;

        public LowBatteryNotificationHandler(IRootNavigation rootNavigation, IDeviceManager deviceManager)
        {
            // Both dependencies are required; a null argument throws ArgumentNullException at
            // construction.
            this._rootNavigation = rootNavigation ?? throw new ArgumentNullException(nameof(rootNavigation));
            this._deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
        }

        public Task OnNotificationReceivedAsync(IDictionary<string, string> notificationData)
        {
            // Only act on notification when user taps on it
            return Task.CompletedTask;
        }

        public async Task OnNotificationPressedAsync(IDictionary<string, string> notificationData)
        {
            // A missing current page, or a binding context of another type, turns the tap into a
            // no-op.
            if(this._rootNavigation.CurrentPage?.BindingContext is ILowBatteryModeHandler lowBatteryModeHandler)
            {
                await this._deviceManager.RunOnUiThreadAsync(lowBatteryModeHandler.ShowLowBatteryPrompt);
            }
        }
    }
}
