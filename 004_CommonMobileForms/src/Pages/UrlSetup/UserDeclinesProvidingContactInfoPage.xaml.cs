using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;

namespace Common.Mobile.Forms.Pages.UrlSetup
{
    [ExcludeFromCodeCoverage]
    public partial class UserDeclinesProvidingContactInfoPage : BasePage
    {
        public UserDeclinesProvidingContactInfoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prompts user with Phone calling dialog box with phone number.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        private void PhoneNumber_OnTapped(object sender, EventArgs e)
        {
            // The tel: scheme hands the number to the platform's dialer. The call itself is left
            // to that app, not placed by this page.
            Launcher.OpenAsync(new System.Uri("tel:15550100100"));
        }

        /// <summary>
        /// Prompts user with email app with an address prefilled.
        /// </summary>
        /// <param name="sender">Contains a reference to the control/object that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        private void Email_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Launcher.OpenAsync(new System.Uri("mailto:sales@vendor.example"));
            }
            catch (Exception)
            {
                // DisplayAlert has to run on the UI thread, so the alert is marshalled there
                // whichever thread the failure surfaced on.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Shows alert saying there is no email application installed
                    await DisplayAlert("Email Error", "No email app found on this device", "Ok");
                });
            }
        }

        /// <summary>
        /// Handles the OnBackButtonClicked event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The argument.</param>
        private async void OnBackButtonClicked(object sender, EventArgs args)
        {
            // Back only removes this modal page and returns the user to the page beneath it.
            // Nothing else is changed here.
            await DI.Get<IRootNavigation>().PopModalPageAsync();
        }
    }
}
