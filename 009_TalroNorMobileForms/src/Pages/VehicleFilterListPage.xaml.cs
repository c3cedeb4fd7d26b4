/*
 * Page code-behind whose XAML is compiled at build time and excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class VehicleFilterListPage : BasePage
    {
        public VehicleFilterListPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
