/*
 * Serves as a shared base page that keeps bound offline and sync indicators current and reacts to
 * offline, sync, authentication and server-availability events by navigating through the page's
 * BasePageModel binding context. OnAppearing subscribes the handlers and runs the offline and sync
 * handlers once so the page starts with the current state, and OnDisappearing removes the same
 * handlers under the same conditions. The static _previousOfflineMode is shared by every page
 * instance, so whichever handler first sees a switch into offline mode records it for all pages.
 * Page kinds are told apart by class-name strings, and MenuPage skips offline and sync handling.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using TELRETIA.Mobile.Core.Services.DataManagement;
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Client;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity.Abstractions;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class BasePage : Common.Mobile.Forms.Pages.BasePage
    {
        /// <summary>
        /// Wraps OfflineTextProperty; it starts as "Offline" and is overwritten with the offline
        /// manager's label text whenever the offline handler runs.
        /// </summary>
        public string OfflineText
        {
            get { return (string)GetValue(OfflineTextProperty); }
            set { SetValue(OfflineTextProperty, value); }
        }

        /// <summary>
        /// Follows IsOfflineMode but is forced false on any page whose class name contains "Menu".
        /// </summary>
        public bool OfflineVisible
        {
            get { return (bool)GetValue(OfflineVisibleProperty); }
            set { SetValue(OfflineVisibleProperty, value); }
        }

        /// <summary>
        /// Icon glyph read from the "FaCheck" or "FaExclamation" resource by SetSyncIconProperties.
        /// </summary>
        public string SyncIconText
        {
            get { return (string)GetValue(SyncIconTextProperty); }
            set { SetValue(SyncIconTextProperty, value); }
        }

        public Color SyncIconTextColor
        {
            get { return (Color)GetValue(SyncIconTextColorProperty); }
            set { SetValue(SyncIconTextColorProperty, value); }
        }

        /// <summary>
        /// Static, so it is shared by all pages and starts as false; it holds the last offline
        /// state seen so that only a change from false to true triggers dashboard navigation.
        /// </summary>
        private static bool _previousOfflineMode { set; get; }

        protected readonly IOfflineManager _offlineManager;
        protected readonly Lazy<ICacheManagerBase> _cacheManager;
        protected readonly IDataSyncManager _dataSyncManager;
        protected readonly IAuthenticationManager _authenticationManager;

        public static readonly BindableProperty OfflineTextProperty = BindableProperty.Create(propertyName: "OfflineText", returnType: typeof(string), declaringType: typeof(BasePage), defaultBindingMode: BindingMode.TwoWay, defaultValue: "Offline");

        public static readonly BindableProperty OfflineVisibleProperty = BindableProperty.Create(propertyName: "OfflineVisible", returnType: typeof(bool), declaringType: typeof(BasePage), defaultBindingMode: BindingMode.TwoWay, defaultValue: false);

        /// <summary>
        /// The default is read from Application.Current.Resources when the type is first
        /// initialized, so the application resources must already hold "FaCheck", and
        /// "IsCompletedStatus" for the colour below, before any BasePage is used.
        /// </summary>
        public static readonly BindableProperty SyncIconTextProperty = BindableProperty.Create(propertyName: "SyncIconText", returnType: typeof(string), declaringType: typeof(BasePage), defaultBindingMode: BindingMode.TwoWay, defaultValue: Application.Current.Resources["FaCheck"] as string);

        public static readonly BindableProperty SyncIconTextColorProperty = BindableProperty.Create(propertyName: "SyncIconTextColor", returnType: typeof(Color), declaringType: typeof(BasePage), defaultBindingMode: BindingMode.TwoWay, defaultValue: (Color)Application.Current.Resources["IsCompletedStatus"]);

        /// <summary>
        /// SetSyncIconProperties looks up its resources through this delegate rather than
        /// Application.Current, so assigning another dictionary source changes where icons and
        /// colours come from for all pages.
        /// </summary>
        public static Func<System.Collections.Generic.IDictionary<string, Object>> ResourceDictionaryFactory { get; set; } = () => Application.Current.Resources;

        /// <summary>
        /// deviceManager and connectivity go to the base class, and later code uses them as
        /// _deviceManager and _connectivity.
        /// </summary>
        public BasePage(IOfflineManager offlineManager,
                        IConnectivity connectivity,
                        Lazy<ICacheManagerBase> cacheManager,
                        IDataSyncManager syncTableManager,
                        IAuthenticationManager authenticationManager,
                        IDeviceManager deviceManager)
        : base(deviceManager, connectivity)
        {
            _offlineManager = offlineManager;
            _cacheManager = cacheManager;
            _dataSyncManager = syncTableManager;
            _authenticationManager = authenticationManager;

            InitializeComponent();
        }

        /// <summary>
        /// Resolves each dependency with DI.Get, in the same order as the main constructor's
        /// parameters.
        /// </summary>
        public BasePage() :
            this(DI.Get<IOfflineManager>(),
                 DI.Get<IConnectivity>(),
                 DI.Get<Lazy<ICacheManagerBase>>(),
                 DI.Get<IDataSyncManager>(),
                 DI.Get<IAuthenticationManager>(),
                 DI.Get<IDeviceManager>())
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // MenuPage skips offline and sync subscriptions but still subscribes to the
            // authentication events below.
            if (GetType() != typeof(MenuPage))
            {
                if (IsOfflineSupported())
                {
                    _offlineManager.OfflineModeChanged += HandleOfflineModeChanged;
                    // Running the handler at once syncs the label with the current state; if the
                    // app is already offline while _previousOfflineMode is false, this call can
                    // navigate as well.
                    HandleOfflineModeChanged(this, EventArgs.Empty);
                }
                if (IsSyncSupported())
                {
                    _dataSyncManager.SyncChanged += HandleSyncChanged;
                    HandleSyncChanged(this, EventArgs.Empty);
                }
            }
            _authenticationManager.AuthenticationChanged += HandleAuthenticationChanged;
            _authenticationManager.ServerUnavailableChanged += HandleServerAvailableChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // These conditions mirror OnAppearing; if an override of IsOfflineSupported or
            // IsSyncSupported returned a different value here, a handler would stay subscribed
            // after the page disappears.
            if (GetType() != typeof(MenuPage))
            {
                if (IsOfflineSupported())
                {
                    _offlineManager.OfflineModeChanged -= HandleOfflineModeChanged;
                }
                if (IsSyncSupported())
                {
                    _dataSyncManager.SyncChanged -= HandleSyncChanged;
                }
            }
            _authenticationManager.AuthenticationChanged -= HandleAuthenticationChanged;
            _authenticationManager.ServerUnavailableChanged -= HandleServerAvailableChanged;
        }

        /// <summary>
        /// Subclasses override this to opt out; it controls both the offline subscription and the
        /// offline checks in ShouldShowConnectionLostPage.
        /// </summary>
        protected virtual bool IsOfflineSupported()
        {
            return true;
        }

        protected virtual bool IsSyncSupported()
        {
            return true;
        }

        protected override bool ShouldHandleConnectionLost()
        {
            return (GetType() != typeof(MenuPage));
        }

        /// <summary>
        /// Returns whether the connection-lost page should be shown. Example: connectivity returns
        /// while the cache has errors, so the cache reload starts; if offline mode is still on, the
        /// result is false, otherwise true.
        /// </summary>
        protected override bool ShouldShowConnectionLostPage(ConnectivityChangedEventArgs e)
        {
            if (GetType().Name == "LoginPage")
            {
                return false;
            }

            if (IsOfflineSupported())
            {
                // The reload happens as a side effect of this check, before the offline decision,
                // and allows at most 3 retries without forcing a download.
                if (e.IsConnected && _cacheManager.Value.IsCacheWithErrors())
                {
                    _cacheManager.Value.ReloadCache(forceCacheDownload: false, maxRetries: 3);
                }

                if (_offlineManager.IsOfflineMode)
                {
                    return false;
                }
            }

            return true;
        }

        private void HandleOfflineModeChanged(object sender, EventArgs e)
        {
            SetOfflineLabelProperties();
            // Example: previous false, now true, so it navigates; another event while still
            // offline sees true against true and does nothing; going back online resets the stored
            // value to false.
            if (_offlineManager.IsOfflineMode && _previousOfflineMode != _offlineManager.IsOfflineMode)
            {
                NavigateToDashboardFromLegacyPage();
            }

            _previousOfflineMode = _offlineManager.IsOfflineMode;
        }

        private void HandleSyncChanged(object sender, EventArgs e)
        {
            SetSyncIconProperties();
        }

        private void SetOfflineLabelProperties()
        {
            OfflineText = _offlineManager.GetOfflineLabelText();
            OfflineVisible = _offlineManager.IsOfflineMode;

            var className = GetType().Name;

            // A plain substring test, so every class whose name contains "Menu" hides the offline
            // label.
            if (className.Contains("Menu"))
            {
                OfflineVisible = false;
            }
        }

        private void NavigateToDashboardFromLegacyPage()
        {
            var className = GetType().Name;
            // Only pages whose class names contain one of these fragments move to the dashboard;
            // for example, a name containing "Searches" navigates, while one containing none of
            // them returns here.
            if (!className.Contains("Online") && !className.Contains("Filter") && !className.Contains("Searches") && !className.Contains("DailyEventList") && !className.Contains("ConnectionLost"))
            {
                return;
            }

            var bindingContext = BindingContext;

            // If the binding context is not a BasePageModel, nothing happens.
            if (bindingContext is Base.BasePageModel pageModel)
            {
                _deviceManager.RunOnUiThread(async () =>
                {
                    // Do not pass "Offline" as text so it can revert to "Offline: Last Updated in ..." if it regains connectivity in the dashboard page
                    await pageModel.GoToMainDashboard(null);
                });
            }
        }

        private void SetSyncIconProperties()
        {
            var syncIcon = ResourceDictionaryFactory()["FaCheck"] as String;
            var syncIconTextColor = (Color)ResourceDictionaryFactory()["IsCompletedStatus"];

            // Pending changes are checked only once the sync manager is initialized; until then
            // the check icon and completed colour stay.
            if (_dataSyncManager.IsInitialized && _dataSyncManager.HasPendingSyncChanges())
            {
                syncIcon = ResourceDictionaryFactory()["FaExclamation"] as String;
                syncIconTextColor = (Color)ResourceDictionaryFactory()["MelberelYellowColor"];
            }

            SyncIconText = syncIcon;
            SyncIconTextColor = syncIconTextColor;
        }

        /// <summary>
        /// Returns early for login and menu pages and while still authenticated; otherwise it logs
        /// out on the path chosen by IsiTrak and goes to the license-revoke login page only if
        /// logout reports success.
        /// </summary>
        private async void HandleAuthenticationChanged(object sender, EventArgs e)
        {
            if (this.GetType().Name == "LoginPage" || this.GetType().Name == nameof(MenuPage))
            {
                return;
            }

            // The sender must be an IAuthenticationManager; any other sender makes this cast
            // throw.
            var authenticationManager = (IAuthenticationManager)sender;

            if (authenticationManager.IsAuthenticated)
            {
                return;
            }

            bool isLogedOut;
            if (authenticationManager.IsiTrak)
            {
                isLogedOut = await LogoutFromITrak();
            }
            else
            {
                isLogedOut = await LogoutFromTalroNor();
            }

            if (!isLogedOut)
            {
                return;
            }

            var bindingContext = BindingContext;

            if (bindingContext is Base.BasePageModel pageModel)
            {
                _deviceManager.RunOnUiThread(async () =>
                {
                    await pageModel.GoToLoginLicenseRevoke();
                });
            }
        }

        /// <summary>
        /// Navigates only when the manager reports the server unavailable and the event argument
        /// asks for the page; a server that is available again causes no navigation here.
        /// </summary>
        private void HandleServerAvailableChanged(object sender, bool showServerUnavailablePage)
        {
            var authenticationManager = (IAuthenticationManager)sender;

            if (!authenticationManager.IsServerUnavailable)
            {
                return;
            }

            if (showServerUnavailablePage)
            {
                var bindingContext = BindingContext;

                if (bindingContext is Base.BasePageModel pageModel)
                {
                    _deviceManager.RunOnUiThread(async () =>
                    {
                        await pageModel.GoToServerUnavailablePage();
                    });
                }
            }
        }

        /// <summary>
        /// Resolves the user-data service on each call and passes the current connectivity,
        /// offline, server-availability and authentication state to its logout.
        /// </summary>
        private async Task<bool> LogoutFromITrak()
        {
            var userData = DI.Get<TELRETIA.Mobile.Core.Services.iTrak.IUserData>();
            var result = await userData.LogoutAsync(_connectivity.IsConnected, _offlineManager.IsOfflineMode, _authenticationManager.IsServerUnavailable, _authenticationManager.IsAuthenticated);
            return result;
        }

        private async Task<bool> LogoutFromTalroNor()
        {
            var userData = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IUserData>();
            // Same inputs as the other logout path, plus a trailing false argument.
            var result = await userData.LogoutAsync(_connectivity.IsConnected, _offlineManager.IsOfflineMode, _authenticationManager.IsServerUnavailable, _authenticationManager.IsAuthenticated, false);
            return result;
        }
    }
}
