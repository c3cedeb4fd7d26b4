/*
 * Asks the user whether to give contact details: each button handler resolves the root navigation
 * service from DI and either opens the contact form modally, opens the decline page modally, or
 * pops the topmost modal page.
 */
using Common.Mobile.Forms.Base;
using Common.Mobile.Core.Utilities;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Pages.UrlSetup
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionUserProvideContactInfoPage : BasePage
    {
        public OptionUserProvideContactInfoPage()
        {
            // Builds the XAML-compiled layout; it must run before any control on the page is
            // touched.
            InitializeComponent();
        }

        private async void OnYesButtonClicked(object sender, System.EventArgs eventArgs)
        {
            // Pushed modally on top of this page, so closing the form returns here.
            await DI.Get<IRootNavigation>().PushModalPageAsync<ContactFormPage>();
        }

        private async void OnNoButtonClicked(object sender, System.EventArgs eventArgs)
        {
            await DI.Get<IRootNavigation>().PushModalPageAsync<UserDeclinesProvidingContactInfoPage>();
        }

        private async void OnBackButtonClicked(object sender, System.EventArgs eventArgs)
        {
            // Removes the topmost modal page, which is this page when it was shown modally.
            await DI.Get<IRootNavigation>().PopModalPageAsync();
        }
    }
}
