/*
 * Code-behind for the login page: the constructor hides the navigation bar and builds the XAML
 * layout, two tap handlers open a web address in an external app and fall back to an error toast
 * from the page model, and OnAppearing supplies that page model if none is bound yet.
 */
#pragma warning disable CS0108
using System;
using Xamarin.Forms;

namespace Prirotix.Mobile.Forms.Pages.Login
{
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class LoginPage : global::Common.Mobile.Forms.Pages.BasePage
    {
       	
       	/// <summary>
       	/// The constructor assigns this readonly field again, so its value, not this initializer,
       	/// is the address the forgot-password handler opens and shows.
       	/// </summary>
       	private readonly string _forgotPasswordUrl = "https://portal.example/password_reset_request";
        private readonly string _notACustomerUrl = "https://vendor.example/";

        public LoginPage ()
        {
            _forgotPasswordUrl = "https://sandbox.portal.example/password_reset_request";

            // Hides the navigation bar for this page when it is shown inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
            this.InitializeComponent ();
        }
        
       	/// <summary>
       	/// Called when The forgot password is tapped. And attempts to navigate to the url url
       	/// </summary>
       	private void ForgotPassword_OnTapped(object sender, EventArgs e)
        {
         	// The fallback casts BindingContext to LoginPageModel, so it depends on OnAppearing
         	// having already bound one; the toast includes the address so the user can enter it by
         	// hand.
         	try
            {
            	Xamarin.Essentials.Launcher.OpenAsync(new Uri(_forgotPasswordUrl));
           	}
           	catch (Exception)
            {
                ((PageModels.Login.LoginPageModel) BindingContext).ErrorToastNotification("There is no app available to browse the internet, please access " + _forgotPasswordUrl + " manually to change your password.", 3);
            }
        }
        

        /// <summary>
        /// Called when The not a customer is tapped. And attempts to navigate to the url
        /// </summary>
        private void NotACustomer_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Xamarin.Essentials.Launcher.OpenAsync(new Uri(_notACustomerUrl));
            }
            catch (Exception)
            {
                ((PageModels.Login.LoginPageModel) BindingContext).ErrorToastNotification("There is no app available to browse the internet, please access " + _notACustomerUrl + " manually to know more about Prirotix.", 3);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Keeps any page model already bound and otherwise creates one, so the tap handlers'
            // casts find a LoginPageModel.
            if (BindingContext == null)
            {
                var viewModel = new PageModels.Login.LoginPageModel();
                BindingContext = viewModel;
            }
        }
    }
}
