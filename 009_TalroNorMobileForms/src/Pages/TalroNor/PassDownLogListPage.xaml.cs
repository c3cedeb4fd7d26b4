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
        }
    }
}
