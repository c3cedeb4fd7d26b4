/*
 * Page that blocks the hardware back button and turns off the root container's gesture while it is
 * on screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public partial class DynamicFormListPage : BasePage
	{
		public DynamicFormListPage()
		{
			InitializeComponent();
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true marks the back press as handled, so this page is not popped.
			return true;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			RootContainerPage currentPage = Application.Current.MainPage as RootContainerPage;
			// OnDisappearing turns the gesture back on when the page leaves.
			currentPage.IsGestureEnabled = false;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			RootContainerPage currentPage = Application.Current.MainPage as RootContainerPage;
			currentPage.IsGestureEnabled = true;
		}
	}
}
