/*
 * A popup page from Rg.Plugins.Popup whose content comes from its compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace Prirotix.Mobile.Forms.Pages.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CallSignPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public CallSignPopupPage()
        {
            // Builds the controls declared in the XAML; without this call the popup stays empty.
            InitializeComponent();
        }
    }
}
