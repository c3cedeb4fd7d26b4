/*
 * Lists watched persons from the local cache, newest WatchStartDate first, and opens one as a
 * modal WatchedListDetailPageModel when it is tapped. Init reads the "View_SubjectRecords"
 * permission, then loads from the cache. The pull-to-refresh command downloads into the cache
 * through IWatchedListData, then reloads from it. Each cache load also reads the last refresh time
 * from ApplicationSettings. The no-records label shows only when the cache is empty and the user
 * has the view permission.
 */
namespace TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using global::iTrak.Mobile.DTO;
    using Common.Mobile.Forms.Helpers;
    using Common.Mobile.Resources;
    using global::TalroNor.Mobile.Forms.Base;
    using global::TalroNor.Mobile.Forms.Factories.iTrak;
    using global::TalroNor.Mobile.Forms.Models.iTrak;
    using TELRETIA.Mobile.Core.Services.iTrak;
    using Xamarin.Forms;

    public class WatchedListPageModel : ITrakBasePageModel
    {
        #region Local Variables

        private WatchedPersonModel _selectedWatchedPerson;
        private ObservableRangeCollection<WatchedPersonModel> _watchedList = new ObservableRangeCollection<WatchedPersonModel>();
        private readonly IWatchedListData _watchedListData;
        private readonly IWatchedListModelFactory _watchedListModelFactory;

        private DateTime _lastRefreshDateTime;
        private bool _isRefreshing;
        private bool _hasViewPermission;
        private bool _isNoRecordsFoundLabelVisible;
        #endregion

        #region Public Properties
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        public ICommand RefreshWatchedListCommand { get; private set; }

        /// <summary>
        /// One-shot tap selection: only a set while the field is null opens the detail. Once that
        /// task finishes plus TapCommand.HardCodedDelay, the field is cleared and the change is
        /// raised on the UI thread, so the row can be tapped again. Sets while a selection is
        /// pending are ignored but still raise the change, so the view goes back to the pending
        /// value.
        /// </summary>
        public WatchedPersonModel SelectedWatchedPerson
        {
            get => _selectedWatchedPerson;
            set
            {
                if (_selectedWatchedPerson == null)
                {
                    _selectedWatchedPerson = value;

                    ExecuteSelectedCommand(_selectedWatchedPerson).ContinueWith(async t =>
                    {
                        await Task.Delay(Common.Mobile.Forms.Base.TapCommand.HardCodedDelay);
                        _selectedWatchedPerson = null;
                        RunOnUiThread(() => RaisePropertyChanged(nameof(SelectedWatchedPerson)));
                    });
                }

                RaisePropertyChanged(nameof(SelectedWatchedPerson));
            }
        }

        public ObservableRangeCollection<WatchedPersonModel> WatchedList
        {
            get => _watchedList;
            set
            {
                if (_watchedList != value)
                {
                    _watchedList = value;
                    RaisePropertyChanged(nameof(WatchedList));
                }
            }
        }

        public DateTime LastRefreshDateTime
        {
            get => _lastRefreshDateTime;
            set
            {
                _lastRefreshDateTime = value;
                RaisePropertyChanged(nameof(LastRefreshDateTime));
            }
        }

        public bool HasViewPermission
        {
            get => _hasViewPermission;
            set
            {
                _hasViewPermission = value;
                RaisePropertyChanged(nameof(HasViewPermission));
            }
        }

        public bool IsNoRecordsFoundLabelVisible
        {
            get => _isNoRecordsFoundLabelVisible;
            set
            {
                _isNoRecordsFoundLabelVisible = value;
                RaisePropertyChanged(nameof(IsNoRecordsFoundLabelVisible));
            }
        }
        #endregion

        #region Constructor

        public WatchedListPageModel(IWatchedListData watchedListData, IWatchedListModelFactory watchedListModelFactory)
        {
            _watchedListData = watchedListData;
            _watchedListModelFactory = watchedListModelFactory;
            RefreshWatchedListCommand = new Command(async () => await RefreshWatchedList());
        }
        #endregion

        #region Public Methods
        public void Init()
        {
            // The permission is read before the cache load because the no-records label in
            // LoadWatchedListFromCache depends on it.
            HasViewPermission = UserPermissionDataFactory().HasSpecificPermission("View_SubjectRecords");
            LoadWatchedListFromCache();
        }

        public async Task ExecuteSelectedCommand(WatchedPersonModel model)
        {
            if (model == null)
            {
                return;
            }

            // The model itself is the navigation data, matching the WatchedPersonModel branch of
            // WatchedListDetailPageModel.Init.
            await this.PushModalPageModelAsync<WatchedListDetailPageModel>(model);
        }

        public virtual void LoadWatchedListFromCache()
        {
            var watchedList = _watchedListData.GetWatchedListFromCache();
            if (watchedList.Count > 0)
            {
                RunOnUiThread(() =>
                {
                    // The ordering and factory mapping run inside the UI-thread callback, so the
                    // cached DTOs are converted there.
                    WatchedList.ReplaceRange(watchedList.OrderByDescending(x => x.WatchStartDate).Select(p => _watchedListModelFactory.Create(p)));
                });

                IsNoRecordsFoundLabelVisible = false;
            }
            else
            {
                RunOnUiThread(() =>
                {
                    WatchedList.ReplaceRange(new System.Collections.Generic.List<WatchedPersonModel>());
                });

                // Without the view permission an empty list shows no label.
                IsNoRecordsFoundLabelVisible = HasViewPermission;
            }

            SetLastRefreshDateTimeValue();
        }

        private async Task RefreshWatchedList()
        {
            // Each early exit clears IsRefreshing so the spinner stops.
            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet, 3);
                IsRefreshing = false;
                return;
            }

            // In offline mode a refresh goes ahead only when the server is not marked unavailable,
            // with a toast about going online for it; otherwise it stops and passes the
            // unavailable state to AuthenticationManager.
            if (OfflineManager.IsOfflineMode)
            {
                if (AuthenticationManager.IsServerUnavailable)
                {
                    IsRefreshing = false;
                    AuthenticationManager.SetIsServerUnavailable(true, true);
                    return;
                }

                InfoToastNotification(NotificationResources.InfoTemporarilyGoingOnlineToRefreshData, 2);
            }

            var hasError = false;
            try
            {
                // If the download throws, the cache reload is skipped and the catch shows the
                // exception message.
                await _watchedListData.RetrieveFromServerAndInsertWatchedPersonsIntoCache();
                LoadWatchedListFromCache();
            }
            catch (Exception ex)
            {
                hasError = true;
                ErrorToastNotification("Unable to update list   " + ex.Message, 5);
            }

            // Cleared after both success and failure.
            IsRefreshing = false;

            // Checked after the download as well: an unauthenticated user or an unavailable server
            // counts as an error. So the up-to-date toast appears only when the download did not
            // throw and both checks pass.
            if (!AuthenticationManager.IsAuthenticated || AuthenticationManager.IsServerUnavailable)
            {
                hasError = true;
            }

            if (!hasError)
            {
                InfoToastNotification(NotificationResources.InfoYourLocalDataisUpToDate, 1);
            }
        }

        private void SetLastRefreshDateTimeValue()
        {
            ApplicationSettings.Load();
            LastRefreshDateTime = ApplicationSettings.WatchedListLastRefreshDateTime;
        }

        #endregion
    }
}
