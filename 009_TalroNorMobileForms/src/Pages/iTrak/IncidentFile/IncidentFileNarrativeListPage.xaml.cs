/*
 * Code-behind for a XAML page compiled ahead of time; apart from loading its markup, everything
 * comes from BasePage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class IncidentFileNarrativeListPage : BasePage
    {
        public IncidentFileNarrativeListPage()
        {
            // Builds the controls declared in XAML; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
