/*
 * Code-behind for a Xamarin.Forms page built from compiled XAML, adding no logic beyond loading
 * its markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class GuardTourListSearchToursPage : BasePage
    {
        public GuardTourListSearchToursPage()
        {
            // Loads the compiled XAML, so named controls from the markup are unset until this call
            // returns.
            InitializeComponent();
        }
    }
}
