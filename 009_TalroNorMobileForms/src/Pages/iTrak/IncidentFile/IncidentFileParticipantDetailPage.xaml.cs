/*
 * Code-behind for a participant detail page whose XAML is compiled at build time and kept out of
 * code-coverage reports.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileParticipantDetailPage : BasePage
    {
        public IncidentFileParticipantDetailPage()
        {
            // Loads the compiled XAML markup, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
