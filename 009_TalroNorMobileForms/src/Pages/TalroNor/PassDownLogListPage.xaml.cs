using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PassDownLogListPage : BasePage
    {
        public PassDownLogListPage()
        {
            // Builds the layout from the markup; named elements stay null until then.
            InitializeComponent();
            // Each row is the card built by CardTemplateLoader; resources resolve from this page, then the app.
            PassDownLogListView.ItemTemplate = new DataTemplate(new CardTemplateLoader { parentValues = new object[] { this } }.LoadDataTemplate);
        }

        private sealed partial class CardTemplateLoader
        {
            internal object[] parentValues;
        }
    }
}
