/*
 * Code-behind for a bindable tabbed page that switches off gestures on the app's root container
 * page while it is on screen and switches them back on when it goes away.
 */
using TalroNor.Mobile.Forms.CustomPages;
using TalroNor.Mobile.Forms.PageModels;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class GuardTourTabbedPage : BindableTabbedPage
    {
        public GuardTourTabbedPageModel PageModel { get; set; }

        public GuardTourTabbedPage()
		{
			InitializeComponent();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            RootContainerPage disablePage = Application.Current.MainPage as RootContainerPage;

            // OnDisappearing sets this back to true, so gestures stay off only while this page is
            // showing.
            disablePage.IsGestureEnabled = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            RootContainerPage disablePage = Application.Current.MainPage as RootContainerPage;

            disablePage.IsGestureEnabled = true;
        }
    }
}
