/*
 * Defines a login page built from compiled XAML that hides the navigation bar and tells its base
 * page that it supports offline use and sync.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class LoginPage : BasePage
    {
        public LoginPage()
        {
            // The bar stays hidden only while a NavigationPage hosts this page.
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        protected override bool IsOfflineSupported()
        {
            return true;
        }

        protected override bool IsSyncSupported()
        {
            return true;
        }
    }
}
