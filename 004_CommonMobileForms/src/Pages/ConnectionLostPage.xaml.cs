/*
 * Page with the navigation back button hidden; when appearing without an injected binding context,
 * it creates, initializes and binds its own page model, and exposes a static flag shared by all
 * instances.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConnectionLostPage : Common.Mobile.Forms.Pages.BasePage
	{
		public ConnectionLostPage ()
		{
			InitializeComponent ();

			NavigationPage.SetHasBackButton (this, false);
		}
    
        protected override void OnAppearing()
		{
			// Call the base method
			base.OnAppearing();

			// If not using dependency injection context
			if ( BindingContext == null )
			{
				// Set the ViewModel
				var viewModel = new PageModels.ConnectionLostPageModel();
				// Initialized before binding so the page's bindings first read a prepared model.
				viewModel.Init();
				BindingContext = viewModel;
			}
		}

		public static bool ConnectionLostPageIsShowing { get; set; }
	}
}
