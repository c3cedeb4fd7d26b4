/*
 * Code-behind for a Xamarin.Forms page whose content is built from compiled XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class GuardTourListMyToursPage : BasePage
    {
        public GuardTourListMyToursPage()
        {
            // Creates the controls declared in the page's XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
