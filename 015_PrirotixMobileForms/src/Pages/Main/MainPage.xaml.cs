/*
 * Code-behind for the main page, which loads application settings and uses them to decide whether
 * a navigation bar is shown. Each time the page appears it caches the current orientation and then
 * locks to portrait, and it unlocks the orientation when it disappears.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Pages;
using Prirotix.Mobile.Forms.PageModels.Main;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prirotix.Mobile.Forms.Pages.Main
{
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class MainPage : BasePage
    {
        private readonly IOrientationService _orientationService;
        private readonly IApplicationSettings _applicationSettings;

        public MainPage()
        {
            _orientationService = DI.Get<IOrientationService>();
            _applicationSettings = DI.Get<IApplicationSettings>();
            // Settings are loaded before Product is read below, so the navigation bar choice
            // reflects the loaded values.
            _applicationSettings.Load();

            if (_applicationSettings.Product == Product.Prirotix)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                NavigationPage.SetHasNavigationBar(this, true);
            }

            Appearing += On_Appearing;
            Disappearing += On_Disappearing;
            
            InitializeComponent();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the hardware back button does not
        /// leave this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        private void On_Appearing(object sender, EventArgs e)
        {
            // Caching comes before locking, so the orientation recorded is the one in effect
            // before portrait is forced.
            _orientationService.CacheOrientation<MainPage>();
            _orientationService.LockToPortrait<MainPage>();
        }

        private void On_Disappearing(object sender, EventArgs e)
        {
            _orientationService.UnlockOrientation<MainPage>();
        }

        /// <summary>
        /// Runs the panel header command on every pan update, whatever the gesture status.
        /// </summary>
        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            (BindingContext as MainPageModel).PanelHeaderTappedCommand?.Execute(null);
        }

        /// <summary>
        /// Null until BindingContext is set, or when it holds anything other than a MainPageModel,
        /// so callers must check for null.
        /// </summary>
        MainPageModel vm => BindingContext as MainPageModel;
    }
}
