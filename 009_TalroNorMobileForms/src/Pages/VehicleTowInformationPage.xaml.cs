/*
 * Code-behind for a Xamarin.Forms page built on BasePage, with its XAML compiled at build time.
 */
using TalroNor.Mobile.Forms.Controls;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class VehicleTowInformationPage : BasePage
    {
        public VehicleTowInformationPage()
        {
            // Builds the page's XAML controls, which stay null until this runs.
            InitializeComponent();
        }
    }
}
