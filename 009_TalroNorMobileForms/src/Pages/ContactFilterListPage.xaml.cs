using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ContactFilterListPage : BasePage
    {
        public ContactFilterListPage()
        {
            // Builds the layout from the XAML; named elements are null until then.
            InitializeComponent();
        }
    }
}
