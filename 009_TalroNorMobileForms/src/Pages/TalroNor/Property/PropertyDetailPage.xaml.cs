/*
 * Code-behind for a XAML page based on BasePage, with its markup compiled at build time.
 */
using TalroNor.Mobile.Forms.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Property
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertyDetailPage : BasePage
    {
        public PropertyDetailPage()
        {
            // Builds the controls declared in the XAML, which are unavailable until this runs.
            InitializeComponent();
        }
    }
}
