/*
 * Builds a compiled-XAML dashboard page that shows no navigation bar and ignores the hardware back
 * button.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.Dashboard
{
    [ExcludeFromCodeCoverage]
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : BasePage
    {
        public DashboardPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page is never popped.
            return true;
        }
    }
}
