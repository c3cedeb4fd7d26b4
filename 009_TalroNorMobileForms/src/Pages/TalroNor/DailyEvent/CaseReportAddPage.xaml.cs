/*
 * Code-behind for a XAML-compiled page that loads its markup-defined view and hides the navigation
 * bar's back button.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class CaseReportAddPage : BasePage
    {
        public CaseReportAddPage()
        {
            // Builds the XAML-defined controls; it runs first so they exist before the
            // constructor's next step.
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
        }
    }
}
