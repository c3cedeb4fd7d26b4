/*
 * Code-behind for a page whose constructor builds its XAML-compiled layout; the page is excluded
 * from code coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Bolo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class BoloListPage : BasePage
    {
        public BoloListPage()
        {
            // Creates the elements declared in the page's XAML, so they exist before anything uses
            // them.
            InitializeComponent();
        }
    }
}
