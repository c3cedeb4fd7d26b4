/*
 * Code-behind for a XAML page, compiled ahead of time, that carries a settable, nullable page
 * model and builds its layout when constructed.
 */
namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile {
    using System.Diagnostics.CodeAnalysis;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using global::TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile;


    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileParticipantListPage: BasePage {
        public IncidentFileParticipantListPageModel? PageModel { get; set; }

        public IncidentFileParticipantListPage() {
            // This loads the compiled XAML layout; named elements from the markup are unavailable
            // until it runs. PageModel stays null here until something assigns it.
            InitializeComponent();
        }
    }
}
