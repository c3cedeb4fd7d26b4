/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ContactHistoryListPage : BasePage
    {
        public ContactHistoryListPage()
        {
            // Builds the page's XAML-declared content, which must happen before its elements are
            // used.
            InitializeComponent();
        }
    }
}
