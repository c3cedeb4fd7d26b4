/*
 * Lets the user enter a new call sign in a popup and submits it through the user data service. On
 * success it broadcasts the value over MessagingCenter under CallSignChangedMessage. The
 * parameterless constructor takes the service from DI and passes it to the injecting constructor,
 * which wires both tap commands. The popup closes on success and on failure; after a failure an
 * alert is then shown.
 */
using System;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Prirotix.Mobile.Core.Services;
using Common.Mobile.Resources;

namespace Prirotix.Mobile.Forms.PageModels.Main
{
    public class CallSignPopupPageModel : BasePageModel
    {
        /// <summary>
        /// Sent with the new call sign once the server has taken it; the map shows it on the user's
        /// marker.
        /// </summary>
        public const string CallSignChangedMessage = "CallSignChanged";

        // Services
        private readonly IUserData _userData;

        // Private Fields
        private string _callSign;

        // Public Fields
        public string CallSign
        {
            get => _callSign;
            set
            {
                // Skipping equal values avoids a change notification when the binding writes back
                // the text it already holds.
                if (_callSign != value)
                {
                    _callSign = value;
                    RaisePropertyChanged(nameof(CallSign));
                }
            }
        }

        // Commands
        public System.Windows.Input.ICommand UpdateCallSignTappedCommand { get; set; }
        public System.Windows.Input.ICommand CancelTappedCommand { get; set; }

        // Constructor
        public CallSignPopupPageModel() : this(

            //services
            userData: DI.Get<IUserData>()
        )
        {
        }
        public CallSignPopupPageModel(IUserData userData)
        {
            // Services
            _userData = userData;


            // Commands
            UpdateCallSignTappedCommand = GetTapCommandAsync(OnUpdateCallSignTapped);
            CancelTappedCommand = GetTapCommandAsync(OnCancelTapped);
        }

        // Command Methods
        private async Task OnUpdateCallSignTapped()
        {
            Analytics.TrackEvent("Prirotix Update CallSign");

            var result = await _userData.ChangeCallSign(CallSign);
            // Comparing with true treats a null result as failure, so no message is sent.
            if (result?.Success == true)
            {
                MessagingCenter.Send(this, CallSignChangedMessage, CallSign);
            }

            // The popup is closed whether or not the change succeeded, so any error alert appears
            // after it is gone.
            await PopupNavigation.PopAsync();
            if (!result.Success)
            {
                // Falls back to fixed text when the result carries no message.
                var errorMsg = result?.Message ?? "Error changing Call Sign";
                await AlertNotificationAsync(NotificationResources.ErrorTitle, errorMsg);
            }
        }

        private async Task OnCancelTapped()
        {
            await PopupNavigation.PopAsync();
        }


    }
}
