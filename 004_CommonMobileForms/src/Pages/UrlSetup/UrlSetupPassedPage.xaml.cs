/*
 * Ends the URL setup flow: the page hides its navigation bar, and its finish handler closes the
 * modal page and then reports setup as completed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;

namespace Common.Mobile.Forms.Pages.UrlSetup
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UrlSetupPassedPage : BasePage
    {
        public UrlSetupPassedPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        private async void OnFinishButtonClicked(object sender, EventArgs args)
        {
            // Awaited first, so the modal page is closed before the app is told that setup is
            // complete.
            await DI.Get<IRootNavigation>().PopModalPageAsync();
            DI.Get<IApp>().SetupCompleted();
        }
    }
}
