/*
 * Xamarin.Forms page on BasePage whose XAML is compiled at build time and excluded from coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ContactListPage : BasePage
    {
        public ContactListPage()
        {
            // Controls declared in the XAML exist only after this call builds them.
            InitializeComponent();
        }
    }
}
