/*
 * Blocks gestures on the app's root container page while this page is visible and restores them
 * when it leaves, so the setting depends on each appearance being followed by a disappearance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Core.Services;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class DynamicFormDigitalMediaListPage : BasePage
	{
		public DynamicFormDigitalMediaListPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			var rootPage = Application.Current.MainPage as RootContainerPage;
			rootPage.IsGestureEnabled = false;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			var rootPage = Application.Current.MainPage as RootContainerPage;
			// Sets the flag back to true on leaving, so pages shown afterwards get gestures again.
			rootPage.IsGestureEnabled = true;
		}
	}
}
