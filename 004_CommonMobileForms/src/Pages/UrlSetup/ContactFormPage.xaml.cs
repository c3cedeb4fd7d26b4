/*
 * Contact page with tap handlers that open the phone dialer and the mail app through the platform
 * launcher, showing an alert when no mail app accepts the link. Its back button closes the page
 * through the navigation service resolved from DI.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Pages.UrlSetup
{
    [ExcludeFromCodeCoverage] //Remove from coverage
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactFormPage : BasePage
    {
        public ContactFormPage()
        {
            this.InitializeComponent();
        }

        private void PhoneNumber_OnTapped(object sender, EventArgs e)
        {
            Launcher.OpenAsync(new Uri("tel:15555550100"));
        }

        private async void Email_OnTapped(object sender, EventArgs e)
        {
            try
            {
                await Launcher.OpenAsync(new Uri("mailto:sales@contact.example"));
            }
            catch (Exception)
            {
                // Raises the alert through the main thread, so the UI call happens there whatever
                // thread the failed launch resumed on.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Email Error", "No email app found on this device", "Ok");
                });
            }
        }

        private async void OnBackButtonClicked(object sender, EventArgs args)
        {
            // Pops the top modal page, so this page is expected to have been opened modally.
            await DI.Get<IRootNavigation>().PopModalPageAsync();
        }
    }
}
