/*
 * Code-behind for a XAML page that only loads its markup and adds no behavior of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ContactAddressDetailPage : BasePage
    {
        public ContactAddressDetailPage()
        {
            // Builds the controls declared in the XAML; without this call the page renders empty.
            InitializeComponent();
        }        
    }
}
