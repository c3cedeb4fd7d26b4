/*
 * Code-behind for a Xamarin.Forms page built on BasePage, with its XAML compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ContactDetailPage : BasePage
    {
        public ContactDetailPage()
        {
            // Builds the page's content from its XAML; elements named there are unset until this
            // runs.
            InitializeComponent();
        }
    }
}
