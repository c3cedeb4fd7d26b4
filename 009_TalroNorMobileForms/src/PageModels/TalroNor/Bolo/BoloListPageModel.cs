/*
 * Lists bolos from the local cache, newest OrderDate first, and opens one in BoloTabbedPageModel
 * when it is tapped. Init fetches from the server only when the cache is empty and the device is
 * connected. OnAppearing reloads from the cache each time the page shows. The pull-to-refresh
 * command runs RefreshBoloList, which downloads through IBoloData and then reloads from the cache.
 * Each cache load also reads the last-updated time from ApplicationSettings, shown through
 * ApplyCustomFormat.
 */
namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Common.Mobile.Forms.Base;
    using Common.Mobile.Forms.Helpers;
    using Common.Mobile.Resources;
    using global::TalroNor.Mobile.Forms.Base;
    using global::TalroNor.Mobile.Forms.Models.TalroNor;
    using global::TalroNor.Mobile.Forms.Util;
    using TELRETIA.Mobile.Core.Services.TalroNor;
    using TELRETIA.Portable.DTO.Bolo;
    using Xamarin.Forms;

    public class BoloListPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler
    {
        #region Local Variables

        private ObservableRangeCollection<BoloModel> _boloList = new ObservableRangeCollection<BoloModel>();
        private BoloModel _selectedBolo;
        private DateTime? _lastUpdatedDate;
        private bool _isRefreshing;
        private bool _isNoRecordsFoundLabelVisible;
        private readonly IBoloData _boloData;
        private readonly Factories.TalroNor.IBoloModelFactory _boloFactory;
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

        /// <summary>
        /// Selection acts as a one-shot tap. A set while the field is null starts navigation, and
        /// once navigation finishes plus TapCommand.HardCodedDelay the field is cleared on the UI
        /// thread, so the row can be tapped again. Sets while a selection is pending are dropped,
        /// but the change is still raised, so the view goes back to the pending value. Setting null
        /// while nothing is pending just schedules another reset.
        /// </summary>
        public BoloModel SelectedBolo
        {
            get => _selectedBolo;
            set
            {
                if (_selectedBolo == null)
                {
                    _selectedBolo = value;

                    ExecuteSelectedBoloCommand(_selectedBolo).ContinueWith(async t =>
                    {
                        await Task.Delay(TapCommand.HardCodedDelay);
                        RunOnUiThread(() =>
                        {
                            _selectedBolo = null;
                            RaisePropertyChanged(nameof(SelectedBolo));
                        });
                    });
                }

                RaisePropertyChanged(nameof(SelectedBolo));
            }
        }

        public ObservableRangeCollection<BoloModel> BoloList
        {
            get => _boloList;
            set
            {
                if (_boloList != value)
                {
                    _boloList = value;
                    RaisePropertyChanged(nameof(BoloList));
                }
            }
        }

        /// <summary>
        /// Recomputed on each read; the LastUpdatedDate setter raises this property's change as
        /// well as its own.
        /// </summary>
        public string LastUpdatedDateString => ApplyCustomFormat(LastUpdatedDate);

        public DateTime? LastUpdatedDate
        {
            get => _lastUpdatedDate;
            set
            {
                _lastUpdatedDate = value;
                RaisePropertyChanged(nameof(LastUpdatedDate));
                RaisePropertyChanged(nameof(LastUpdatedDateString));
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

        public ICommand RefreshBoloListCommand { get; private set; }
        #endregion

        #region Constructor

        public BoloListPageModel(IBoloData boloData, Factories.TalroNor.IBoloModelFactory boloFactory)
        {
            _boloData = boloData;
            _boloFactory = boloFactory;

            RefreshBoloListCommand = new Command(async () => await RefreshBoloList());
        }


        #endregion

        #region Public Methods

        public async Task Init()
        {
            var bolos = _boloData.GetBoloListFromCache();
            // With bolos already cached, or without a connection, nothing is fetched here.
            if (bolos.Count <= 0 && ConnectivityManager.IsConnected)
            {
                await RefreshBoloList();
                SetLastUpdatedDateTimeValue();
            }
        }

        public void OnAppearing()
        {
            LoadBoloListFromCache();
        }

        public void OnDisappearing()
        {
        }

        public async Task ExecuteSelectedBoloCommand(BoloModel model)
        {
            if (model == null)
            {
                return;
            }

            // ReportId is held as a string and parsed to a Guid, so a value that is not a Guid
            // makes Guid.Parse throw. The cached Bolo becomes the navigation data that
            // BoloTabbedPageModel.Init handles in its Bolo branch.
            var bolo = _boloData.GetBoloFromCacheByReportId(Guid.Parse(model.ReportId));
            await this.PushPageModelAsync<BoloTabbedPageModel>(bolo);
        }

        public void LoadBoloListFromCache()
        {
            var bolos = _boloData.GetBoloListFromCache();
            if (bolos.Count > 0)
            {
                // The query is deferred, so the ordering and the factory calls run when
                // ReplaceRange enumerates it on the UI thread.
                var orderedList = bolos.OrderByDescending(x => x.OrderDate).Select(p => _boloFactory.CreateListItem(p));
                RunOnUiThread(() =>
                {
                    BoloList.ReplaceRange(orderedList);
                });
                IsNoRecordsFoundLabelVisible = false;
            }
            else
            {
                // An empty cache clears the list instead of leaving old items, and shows the
                // no-records label.
                RunOnUiThread(() =>
                {
                    BoloList.ReplaceRange(new System.Collections.Generic.List<BoloModel>());
                });
                IsNoRecordsFoundLabelVisible = true;
            }
            SetLastUpdatedDateTimeValue();
        }

        private void SetLastUpdatedDateTimeValue()
        {
            ApplicationSettings.Load();
            LastUpdatedDate = ApplicationSettings.BoloLastUpdatedDateTime;
        }

        private async Task RefreshBoloList()
        {
            // Each early exit clears IsRefreshing so the pull-to-refresh spinner stops.
            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet, 3);
                IsRefreshing = false;
                return;
            }

            // In offline mode a refresh goes ahead only if the server is not marked unavailable,
            // with a toast that the app is going online for this refresh; otherwise it stops and
            // passes the unavailable state to AuthenticationManager.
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
                await _boloData.LoadBoloAndData(true);
                // If the download throws, this reload is skipped and the catch shows the exception
                // message.
                LoadBoloListFromCache();
            }
            catch (Exception ex)
            {
                hasError = true;
                ErrorToastNotification("Unable to update list   " + ex.Message, 5);
            }

            // Cleared after both success and failure.
            IsRefreshing = false;

            // Authentication is checked after the download too: an unauthenticated user or an
            // unavailable server counts as an error. So the up-to-date toast appears only when the
            // download did not throw and both checks pass.
            if (!AuthenticationManager.IsAuthenticated || AuthenticationManager.IsServerUnavailable)
            {
                hasError = true;
            }

            if (!hasError)
            {
                InfoToastNotification(NotificationResources.InfoYourLocalDataisUpToDate, 1);
            }
        }

        public string ApplyCustomFormat(DateTime? dateToFormat)
        {
            // A null date gives an empty string, from Nullable.ToString.
            if (!dateToFormat.HasValue)
            {
                return dateToFormat.ToString();
            }

            // Uses the entry at key -1 of the session's format dictionary. The result is split on
            // spaces and the first two pieces are joined with a spaced bar, so a formatted value
            // "D T" becomes "D  |  T" and any later pieces are dropped.
            var userFormat = ZenmerelMobileSession.GroupDateTimeFormatDict[-1];
            var formatedDateTime = dateToFormat.Value.ToString(userFormat);
            var date = formatedDateTime.Split(' ')[0];
            var time = formatedDateTime.Split(' ')[1];
            return $"{date}  |  {time}";
        }
        #endregion
    }
}
