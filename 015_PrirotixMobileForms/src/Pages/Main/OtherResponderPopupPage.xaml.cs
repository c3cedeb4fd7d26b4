using System.Diagnostics.CodeAnalysis;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prirotix.Mobile.Forms.Pages.Main
{
    /// <summary>
    /// This class displays a popup to show information about other responders to the current incident.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class OtherResponderPopupPage : PopupPage
    {
        /// <summary>
        /// Default Constructor for the class.
        /// </summary>
        public OtherResponderPopupPage()
        {
            // Builds the XAML layout but sets no BindingContext, so callers must supply one
            // exposing UserFullName, CallSign and FormattedDateString.
            InitializeComponent();
        }
    }
}
