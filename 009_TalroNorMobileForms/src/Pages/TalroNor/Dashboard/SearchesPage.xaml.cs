using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class SearchesPage : BasePage
    {
        public SearchesPage()
        {
            // Builds the page from its compiled markup; must precede any element access.
            InitializeComponent();
        }
    }
}
