/*
 * Decides, the first time this blank page appears, where the app starts. It loads the application
 * settings. If either product URL is set, it sets up the product-specific context and factories,
 * then opens login or the main dashboard depending on authentication. Any notification details
 * given to the constructor are passed along. With no URL set, it opens the first-launch page
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Shiny.Locations;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class BlankPage : ContentPage
    {
        /// <summary>
        /// OnAppearing runs each time the page is shown again, so this flag limits the routing to
        /// the first appearance.
        /// </summary>
        private bool _firstLoad = true;
        /// <summary>
        /// Stays null unless the constructor data is a string dictionary. It is only forwarded to
        /// login or dashboard navigation.
        /// </summary>
        private readonly object _notificationDetails;

        public BlankPage(object data)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);

            // Any other data, including null, is ignored.
            if (data is IDictionary<string, string> details)
            {
                _notificationDetails = details;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_firstLoad)
            {
                _firstLoad = false;
                var rootNavigation = DI.Get<IRootNavigation>();
                var applicationSettings = DI.Get<IApplicationSettings>();
                applicationSettings.Load();

                // Either URL alone is enough. For example, a blank TalroNorUrl with a set ITrakUrl
                // still leads to login or the dashboard.
                if (!string.IsNullOrWhiteSpace(applicationSettings.TalroNorUrl)
                    || !string.IsNullOrWhiteSpace(applicationSettings.ITrakUrl))
                {
                    InitializeDI();
                    var authenticationManager = DI.Get<IAuthenticationManager>();
                    if (!authenticationManager.IsAuthenticated)
                    {
                        // Task.Run is not awaited, so OnAppearing returns at once and this method
                        // does not observe any failure in the navigation.
                        Task.Run(() => rootNavigation.GoToLogin(_notificationDetails));
                    }
                    else
                    {
                        Task.Run(() => rootNavigation.GoToMainDashboard(_notificationDetails));
                    }
                }
                else
                {
                    Task.Run(new Func<Task>(rootNavigation.GoToFirstLaunchPage));
                }
            }
        }

        private void InitializeDI()
        {
            var applicationSettings = DI.Get<IApplicationSettings>();
            applicationSettings.Load();

            var commonApplicationContext = DI.Get<ICommonAppContext>();
            // Every product that is not TalroNor falls through to the ITrak setup.
            if (applicationSettings.Product.IsTalroNor())
            {
                commonApplicationContext.InitTalroNor();

                var gpsListenerManager = DI.Get<IGpsListenerManager>();
                // Subscribed only for TalroNor, so every GPS reading from then on is saved as
                // the user's position.
                gpsListenerManager.OnReading += SaveUserPositionAsync;
            }
            else
            {
                commonApplicationContext.InitITrak();
            }
            // Runs after the product-specific setup in both branches.
            commonApplicationContext.InitFactories();
        }

        /// <summary>
        /// Resolves IUserData afresh on each reading and stores that reading's position and
        /// accuracy.
        /// </summary>
        private async Task SaveUserPositionAsync(IGpsReading reading)
        {
            var userData = DI.Get<IUserData>();
            await userData.SaveUserPositionAsync(reading.Position, reading.PositionAccuracy);
        }
    }
}
