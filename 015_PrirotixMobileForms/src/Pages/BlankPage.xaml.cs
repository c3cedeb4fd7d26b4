/*
 * Placeholder page with no back button or navigation bar that, on its first appearance, routes to
 * the main dashboard when user settings exist in SQLite, otherwise to login, forwarding Data.
 */
using Common.Mobile.Core;
using Common.Mobile.Forms.Base;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Core.Utilities;
using Prirotix.Mobile.Core.Services;

namespace Prirotix.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlankPage : ContentPage
    {
        public object Data { get; set; }

		/// <summary>
		/// Cleared on first appearance so later appearances do not navigate again.
		/// </summary>
		bool _firstLoad = true;

		public BlankPage()
         {
              InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);
        }

		 protected override void OnAppearing()
		{
			base.OnAppearing();

			if (_firstLoad)
			{
				_firstLoad = false;
				var navigation = DI.Get<IRootNavigation>();
				var userData = DI.Get<IUserData>();
				// A null result sends the user to login.
				var setting = userData.GetUserSettingsFromSqlite();

				if (setting != null)
				{
					navigation.GoToMainDashboard(Data);
				}
				else
				{
					navigation.GoToLogin(Data);
				}
			}
		}	
    }
}
