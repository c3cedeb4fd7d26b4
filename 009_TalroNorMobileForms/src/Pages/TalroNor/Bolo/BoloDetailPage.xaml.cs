/*
 * Code-behind for a XAML-compiled Xamarin.Forms page that only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Bolo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class BoloDetailPage : BasePage
    {
        public BoloDetailPage()
        {
            // Builds the controls from the XAML; named elements are unset until this runs.
            InitializeComponent();

        }
    }
}
