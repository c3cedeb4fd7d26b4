 /*
  * A popup page from Rg.Plugins.Popup whose content comes entirely from its compiled XAML markup.
  */
 using System.Diagnostics.CodeAnalysis;
 using Rg.Plugins.Popup.Pages;
 using Xamarin.Essentials;
 using Xamarin.Forms;
 using Xamarin.Forms.Xaml;

 namespace Prirotix.Mobile.Forms.Pages.Main {
 	[XamlCompilation(XamlCompilationOptions.Compile)]
 	[ExcludeFromCodeCoverage]
 	public partial class LogoutPopupPage : PopupPage {
 		public LogoutPopupPage() {
 			// Builds the controls from the XAML, so it must run before they are used.
 			this.InitializeComponent();
 		}
 	}
 }
