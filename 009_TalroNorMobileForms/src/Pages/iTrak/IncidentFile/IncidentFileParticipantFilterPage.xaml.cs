/*
 * Code-behind for a compiled XAML page whose constructor only builds its markup and which carries
 * a settable page model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncidentFileParticipantFilterPage : BasePage
    {
        public PageModels.iTrak.IncidentFile.IncidentFileParticipantFilterPageModel PageModel { get; set; }

        public IncidentFileParticipantFilterPage()
        {
            // Creates the controls declared in the XAML, so they exist before any later code uses
            // them.
            InitializeComponent();
        }
    }
}
