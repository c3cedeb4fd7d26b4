/*
 * Code-behind for a compiled-XAML page that adds no behavior of its own beyond the base page.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class VehicleListPage : BasePage
    {
        public VehicleListPage()
        {
            // Builds the page's controls from its XAML.
            InitializeComponent();
        }
    }
}
