/*
 * Drives the iTrak dashboard. Init reads the user's permissions and licences into the Has flags,
 * then raises one change for all properties. While any tile that is shown still has its cache
 * loading, RefreshCacheStatus is polled every second. The Add tiles pick a property the user may
 * create at and push a new daily log or incident file. The other tiles push their pages, and
 * Prirotix goes to its dashboard or its login depending on whether its credentials are stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Controls;
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog;
using TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile;
using TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard
{
    /// <summary>
    /// The iTrak home page: a tile per module the user has (new daily log, new incident file,
    /// guard tours, watched list, searches, Prirotix), each with a spinner while its data loads.
    /// </summary>
    public class DashboardPageModel : ITrakBasePageModel
    {
        /// <summary>
        /// Public, so the module titles can be used outside this page model as well as through the
        /// name properties below.
        /// </summary>
        public const string DailyLogModuleTitle = "Daily Log";
        public const string IncidentFileModuleTitle = "Incident File";

        private readonly ICacheManager _cacheManager;
        private readonly IDailyLogData _dailyLogData;
        private readonly IIncidentFileData _incidentFileData;
        private readonly IGlobalSettingsData _globalSettingsData;
        private readonly ICredentialsService _credentialsService;

        private bool _isDailyLogCacheLoaded;
        private bool _isIncidentFileCacheLoaded;
        private bool _isGuardTourCacheLoaded;
        private bool _isWatchedListCacheLoaded;
        private bool _isSearchCacheLoaded;
        private bool _isOffline;

        /// <summary>
        /// The Has flags are set only in Init and raise no change of their own; the all-properties
        /// change raised there refreshes them.
        /// </summary>
        public bool HasCreateDailyLog { get; private set; }

        public bool HasCreateIncidentFile { get; private set; }

        public bool HasGuardTour { get; private set; }

        public bool HasWatchedListLicense { get; private set; }

        public bool HasSearches { get; private set; }

        public bool HasPrirotix { get; private set; }

        public bool IsDailyLogCacheLoaded
        {
            get => _isDailyLogCacheLoaded;
            // The loaded flags are raised on every poll, with no check for an unchanged value.
            set { _isDailyLogCacheLoaded = value; RaisePropertyChanged(nameof(IsDailyLogCacheLoaded)); }
        }

        public bool IsIncidentFileCacheLoaded
        {
            get => _isIncidentFileCacheLoaded;
            set { _isIncidentFileCacheLoaded = value; RaisePropertyChanged(nameof(IsIncidentFileCacheLoaded)); }
        }

        public bool IsGuardTourCacheLoaded
        {
            get => _isGuardTourCacheLoaded;
            set { _isGuardTourCacheLoaded = value; RaisePropertyChanged(nameof(IsGuardTourCacheLoaded)); }
        }

        public bool IsWatchedListCacheLoaded
        {
            get => _isWatchedListCacheLoaded;
            set { _isWatchedListCacheLoaded = value; RaisePropertyChanged(nameof(IsWatchedListCacheLoaded)); }
        }

        public bool IsSearchCacheLoaded
        {
            get => _isSearchCacheLoaded;
            set { _isSearchCacheLoaded = value; RaisePropertyChanged(nameof(IsSearchCacheLoaded)); }
        }

        /// <summary>
        /// Prirotix needs the network: its tile is greyed and takes no taps offline.
        /// </summary>
        public bool IsOffline
        {
            get => _isOffline;
            set
            {
                _isOffline = value;
                RaisePropertyChanged(nameof(IsOffline));
                // The label colour depends on IsOffline, so its change is raised too.
                RaisePropertyChanged(nameof(PrirotixPresetForLabelColor));
            }
        }

        public string DailyLogModuleName => DailyLogModuleTitle;

        public string IncidentFileModuleName => IncidentFileModuleTitle;

        public string GuardTourModuleName => "Guard Tour";

        public string GuardTourImage => "menu_guard_tour.png";

        public string PrirotixSourceForImageButton => "PrirotixLogo.png";

        public Color PrirotixPresetForLabelColor => IsOffline ? Color.Gray : Color.White;

        public ICommand AddDailyLogCommand { get; }
        public ICommand AddIncidentFileCommand { get; }
        public ICommand OpenGuardTourCommand { get; }
        public ICommand OpenWatchedListCommand { get; }
        public ICommand OpenSearchesCommand { get; }
        public ICommand OpenPrirotixCommand { get; }

        public DashboardPageModel(ICacheManager cacheManager, IDailyLogData dailyLogData, IIncidentFileData incidentFileData,
            IGlobalSettingsData globalSettingsData, ICredentialsService credentialsService)
        {
            _cacheManager = cacheManager;
            _dailyLogData = dailyLogData;
            _incidentFileData = incidentFileData;
            _globalSettingsData = globalSettingsData;
            _credentialsService = credentialsService;

            // The two Add commands are async, because each may wait for an alert or a property
            // pick before pushing a page.
            AddDailyLogCommand = GetTapCommandAsync(ExecuteAddDailyLogCommand);
            AddIncidentFileCommand = GetTapCommandAsync(ExecuteAddIncidentFileCommand);
            OpenGuardTourCommand = GetTapCommand(() => PushPageModel<GuardTourListTabbedPageModel>());
            OpenWatchedListCommand = GetTapCommand(() => PushPageModel<WatchedListPageModel>());
            OpenSearchesCommand = GetTapCommand(() => PushPageModel<SearchesPageModel>());
            OpenPrirotixCommand = GetTapCommandAsync(ExecuteOpenPrirotixCommand);
        }

        /// <summary>
        /// The data is what the login passes on: a watched-list notification's subject, opened
        /// once the dashboard stands, when the user has the watched-list licence.
        /// </summary>
        public async Task Init(object data = null)
        {
            var permissions = UserPermissionDataFactory();

            // Settings are loaded before ApplicationSettings.Product is read below for
            // HasPrirotix.
            ApplicationSettings.Load();

            HasCreateDailyLog = permissions.HasCreatePermission(ITrakModuleType.DailyLog);
            // As on the incident file search, a new file without a daily log needs the global
            // setting allowing direct creation.
            HasCreateIncidentFile = permissions.HasCreatePermission(ITrakModuleType.IncidentFile)
                                    && _globalSettingsData.GetGlobalSettings()?.AllowDirectIncidentCreation == true;
            HasGuardTour = _cacheManager.HasGuardTour;
            HasWatchedListLicense = _cacheManager.HasWatchedListLicense;
            // The search tile shows when the user may search either daily logs or incident files.
            HasSearches = permissions.HasSearchPermission(ITrakModuleType.DailyLog) || permissions.HasSearchPermission(ITrakModuleType.IncidentFile);
            HasPrirotix = ApplicationSettings.Product.HasPrirotix();

            // An empty property name tells bindings that every property has changed.
            RaisePropertyChanged(string.Empty);

            // The cache loads after the login lands here: the spinners follow it until every
            // shown tile is ready.
            if (RefreshCacheStatus())
            {
                // Device.StartTimer repeats while its callback returns true. For example, if
                // HasGuardTour is true and the guard tour cache is still loading, the first call
                // returns true, and the timer ticks each second until every shown tile is loaded.
                Device.StartTimer(TimeSpan.FromSeconds(1), RefreshCacheStatus);
            }

            // Only a dictionary with at least one entry opens the watched list, and only when the
            // user holds the licence.
            if (data is IDictionary<string, string> subjectDetails && subjectDetails.Count > 0 && HasWatchedListLicense)
            {
                await ITrakRootNavigation.GoToWatchedList(subjectDetails);
            }
        }

        /// <summary>
        /// Updates the tiles' loaded flags; true while a shown tile still loads.
        /// </summary>
        public bool RefreshCacheStatus()
        {
            IsOffline = OfflineManager.IsOfflineMode;
            IsDailyLogCacheLoaded = !_cacheManager.IsDailyLogCacheLoading();
            IsIncidentFileCacheLoaded = !_cacheManager.IsIncidentFileCacheLoading();
            IsGuardTourCacheLoaded = !_cacheManager.IsGuardTourCacheLoading();
            IsWatchedListCacheLoaded = !_cacheManager.IsWatchedListCacheLoading();
            // The search tile has no cache of its own; it waits on the overall cache loading.
            IsSearchCacheLoaded = !_cacheManager.IsCacheLoading();

            // Only a tile that is shown can keep polling going. For example, a guard tour cache
            // that is still loading is ignored when HasGuardTour is false.
            return (HasCreateDailyLog && !IsDailyLogCacheLoaded)
                   || (HasCreateIncidentFile && !IsIncidentFileCacheLoaded)
                   || (HasGuardTour && !IsGuardTourCacheLoaded)
                   || (HasWatchedListLicense && !IsWatchedListCacheLoaded)
                   || (HasSearches && !IsSearchCacheLoaded);
        }

        private async Task ExecuteAddDailyLogCommand()
        {
            // A null property means the user had no permission or made no pick, so nothing opens.
            var property = await SelectPropertyAsync(ITrakModuleType.DailyLog);
            if (property != null)
            {
                await PushPageModelAsync<DailyLogTabbedPageModel>(_dailyLogData.NewDailyLog(property));
            }
        }

        private async Task ExecuteAddIncidentFileCommand()
        {
            var property = await SelectPropertyAsync(ITrakModuleType.IncidentFile);
            if (property != null)
            {
                await PushPageModelAsync<IncidentFileTabbedPageModel>(_incidentFileData.NewIncidentFile(property));
            }
        }

        /// <summary>
        /// The property the new record is for, among those the user may create it at: none means
        /// no permission, one is taken as is, several are offered in a pick list.
        /// </summary>
        private async Task<Property> SelectPropertyAsync(ITrakModuleType moduleType)
        {
            // Properties are wrapped for the pick list and sorted by name, with the property kept
            // as the model and its id as the string id.
            var properties = UserPermissionDataFactory()
                .GetPropertiesWithCreatePermission(moduleType)
                .Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, x.Id.ToString()))
                .OrderBy(x => x.AutoCompleteObjectText)
                .ToArray();

            if (properties.Length == 0)
            {
                await DisplayAlert("Permissions:", "You do not have the appropriate permissions to do this", "Ok");
                return null;
            }

            if (properties.Length == 1)
            {
                return properties[0].Model;
            }

            var selection = await CreateAutoCompleteListPage(properties).OpenAndWaitSelection();

            // A null selection, or one that is not a property, returns null.
            return (selection as AutoCompleteObject<Property>)?.Model;
        }

        private async Task ExecuteOpenPrirotixCommand()
        {
            // Stored Prirotix credentials open its dashboard; without them, its login page opens.
            if (await _credentialsService.DoPrirotixCredentialsExistAsync())
            {
                await RootNavigation.GoToPrirotixDashboard();
            }
            else
            {
                await RootNavigation.GoToPrirotixLogin();
            }
        }
    }
}
