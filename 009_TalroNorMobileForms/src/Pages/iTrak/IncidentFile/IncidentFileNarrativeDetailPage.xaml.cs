/*
 * Code-behind for a XAML page deriving from BasePage, with its markup compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileNarrativeDetailPage : BasePage
    {
        public IncidentFileNarrativeDetailPage()
        {
            // Builds the controls declared in the compiled XAML.
            InitializeComponent();
        }
    }
}
