using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Base;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard
{
    /// <summary>
    /// The TalroNor home page: a tile per module the login grants (searches, daily events,
    /// BOLOs with their unread count, pass-down log, dispatch, guard tours, Prirotix), each with
    /// a spinner while its data loads. A push payload handed on by the login is opened from here.
    /// </summary>
    public class DashboardPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler
    {
        private readonly ICacheManager _cacheManager;
        private readonly IBoloData _boloData;
        private readonly ICredentialsService _credentialsService;

        private bool _isCacheLoaded;
        private bool _isBoloCacheLoaded;
        private bool _isDispatchCacheLoaded;
        private bool _isGuardTourCacheLoaded;
        private int _boloUnreadCount;

        public bool HasDailyEvent { get; private set; }
        public bool HasBolo { get; private set; }
        public bool HasPassDownLog { get; private set; }
        public bool HasDispatch { get; private set; }
        public bool HasGuardTour { get; private set; }
        public bool HasPrirotix { get; private set; }

        public bool IsCacheLoaded { get => _isCacheLoaded; set => Set(ref _isCacheLoaded, value); }
        public bool IsBoloCacheLoaded { get => _isBoloCacheLoaded; set => Set(ref _isBoloCacheLoaded, value); }
        public bool IsDispatchCacheLoaded { get => _isDispatchCacheLoaded; set => Set(ref _isDispatchCacheLoaded, value); }
        public bool IsGuardTourCacheLoaded { get => _isGuardTourCacheLoaded; set => Set(ref _isGuardTourCacheLoaded, value); }

        public int BoloUnreadCount
        {
            get => _boloUnreadCount;
            set
            {
                if (Set(ref _boloUnreadCount, value))
                {
                    RaisePropertyChanged(nameof(HasUnreadBolos));
                }
            }
        }

        public bool HasUnreadBolos => BoloUnreadCount > 0;

        public string DailyEventModuleName => "Daily Events";
        public string BoloModuleName => Named(_boloData.GetBoloModuleName(), "BOLO");
        public string PassDownLogModuleName => "Pass-Down Log";
        public string DispatchModuleName => "Dispatch";
        public string GuardTourModuleName => "Guard Tour";
        public string SearchesModuleName => "Searches";

        public ICommand OpenSearchesCommand { get; }
        public ICommand OpenDailyEventsCommand { get; }
        public ICommand OpenBoloCommand { get; }
        public ICommand OpenPassDownLogCommand { get; }
        public ICommand OpenDispatchCommand { get; }
        public ICommand OpenGuardTourCommand { get; }
        public ICommand OpenPrirotixCommand { get; }

        public DashboardPageModel(ICacheManager cacheManager, IBoloData boloData, ICredentialsService credentialsService)
        {
            _cacheManager = cacheManager;
            _boloData = boloData;
            _credentialsService = credentialsService;

            OpenSearchesCommand = GetTapCommand(() => PushPageModel<SearchesPageModel>());
            OpenDailyEventsCommand = GetTapCommand(() => PushPageModel<DailyEventListPageModel>());
            OpenBoloCommand = GetTapCommand(() => PushPageModel<BoloListPageModel>());
            OpenPassDownLogCommand = GetTapCommand(() => PushPageModel<PassDownLogListPageModel>());
            OpenDispatchCommand = GetTapCommand(() => PushPageModel<DispatchCallInfoListPageModel>());
            OpenGuardTourCommand = GetTapCommand(() => PushPageModel<GuardTourListTabbedPageModel>());
            OpenPrirotixCommand = GetTapCommandAsync(ExecuteOpenPrirotixCommand);
        }

        /// <summary>
        /// The modules come from the server's licence for this login; the data is the push
        /// payload the login hands on: a BOLO or a dispatch call, opened once the tiles have loaded.
        /// </summary>
        public async Task Init(object data = null)
        {
            var login = LoginData;
            ApplicationSettings.Load();

            HasDailyEvent = UserPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.DailyEvent);
            HasBolo = login?.HasBolo == true;
            HasPassDownLog = login?.HasPassDownLog == true;
            HasDispatch = login?.HasDispatch == true;
            HasGuardTour = login?.HasGuardTour == true;
            HasPrirotix = ApplicationSettings.Product.HasPrirotix();
            RaisePropertyChanged(string.Empty);

            // The login opens the dashboard before it creates the offline sync tables and loads the
            // cache: the unread count is read, and the payload opened, once the tiles have loaded.
            while (await Device.InvokeOnMainThreadAsync(RefreshCacheStatus))
            {
                await Task.Delay(TimeSpan.FromSeconds(1));
            }

            UpdateBoloUnreadCount();
            _boloData.BoloUnreadCountUpdated += (sender, e) => UpdateBoloUnreadCount();

            if (data is IDictionary<string, string> notification && notification.Count > 0)
            {
                if (HasDispatch && notification.TryGetValue("callId", out var callId) && !string.IsNullOrEmpty(callId))
                {
                    await TalroNorRootNavigation.GoToDispatchCallInfo(notification);
                }
                else if (HasBolo && notification.TryGetValue("boloTypeId", out var boloTypeId) && !string.IsNullOrEmpty(boloTypeId))
                {
                    await TalroNorRootNavigation.GoToBolo(notification);
                }
            }
        }

        /// <summary>
        /// Prirotix may have been turned on or off in Settings since the page last appeared.
        /// </summary>
        public void OnAppearing()
        {
            ApplicationSettings.Load();
            HasPrirotix = ApplicationSettings.Product.HasPrirotix();
            RaisePropertyChanged(nameof(HasPrirotix));
        }

        public void OnDisappearing()
        {
        }

        /// <summary>
        /// Called when a BOLO arrives while the dashboard is in front.
        /// </summary>
        public void UpdateBoloUnreadCount()
        {
            var count = HasBolo ? _boloData.GetUnreadBoloCount() : 0;
            RunOnUiThread(() => BoloUnreadCount = count);
        }

        /// <summary>
        /// Updates the tiles' loaded flags; true while a shown tile still loads.
        /// </summary>
        public bool RefreshCacheStatus()
        {
            IsCacheLoaded = _cacheManager.IsModuleCacheDownloadComplete();
            IsBoloCacheLoaded = !_cacheManager.IsBoloCacheLoading();
            IsDispatchCacheLoaded = !_cacheManager.IsDispatchCallCacheLoading();
            IsGuardTourCacheLoaded = !_cacheManager.IsGuardTourCacheLoading();

            return !IsCacheLoaded
                   || (HasBolo && !IsBoloCacheLoaded)
                   || (HasDispatch && !IsDispatchCacheLoaded)
                   || (HasGuardTour && !IsGuardTourCacheLoaded);
        }

        private async Task ExecuteOpenPrirotixCommand()
        {
            if (await _credentialsService.DoPrirotixCredentialsExistAsync())
            {
                await RootNavigation.GoToPrirotixDashboard();
            }
            else
            {
                await RootNavigation.GoToPrirotixLogin();
            }
        }

        private static string Named(string customName, string defaultName)
        {
            return string.IsNullOrWhiteSpace(customName) ? defaultName : customName;
        }

        private bool Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return false;
            }

            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
