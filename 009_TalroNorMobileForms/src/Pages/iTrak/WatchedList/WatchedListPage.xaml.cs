/*
 * Code-behind for a page whose XAML is compiled at build time; its constructor only builds the
 * markup-defined UI.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.WatchedList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class WatchedListPage : BasePage
    {
        public WatchedListPage()
        {
            // Loads the XAML-defined elements; they must exist before any code touches them.
            InitializeComponent();
        }
    }
}
