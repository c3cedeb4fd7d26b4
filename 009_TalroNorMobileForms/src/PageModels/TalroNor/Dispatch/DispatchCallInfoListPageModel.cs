/*
 * Lists dispatch calls read from the local cache and turned into models by the factory, newest
 * first. Init shows the cached list at once, then refreshes from the server only when the app is
 * online and not in offline mode. A refresh loads server data into the cache and then always
 * reloads the list from the cache and clears IsRefreshing, so the pull-down spinner stops on every
 * outcome. The last-updated time is re-read from application settings on each reload.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch
{
    /// <summary>
    /// The calls the officer is dispatched to, from the local cache; pulling down refreshes the
    /// cache from the server. A tapped call opens in a modal.
    /// </summary>
    public class DispatchCallInfoListPageModel : TalroNorBasePageModel, IDispatchCallInfoListPageModel
    {
        /// <summary>
        /// Both loads server data into the cache and reads the cached calls back with their
        /// children.
        /// </summary>
        private readonly IDispatchCallInfoData _dispatchCallInfoData;
        private readonly IDispatchCallInfoFactory _dispatchCallInfoFactory;
        private bool _isRefreshing;
        private bool _isNoRecordsFoundLabelVisible;
        private DateTime? _lastUpdatedDate;

        /// <summary>
        /// The instance never changes; ReplaceRange swaps its contents, so bindings keep the same
        /// collection.
        /// </summary>
        public ObservableRangeCollection<DispatchCallInfoModel> DispatchCallList { get; } = new ObservableRangeCollection<DispatchCallInfoModel>();

        /// <summary>
        /// A tap opens the call; the selection is cleared so the same call can be opened again.
        /// </summary>
        public DispatchCallInfoModel SelectedDispatchCall
        {
            get => null;
            set
            {
                if (value != null)
                {
                    Analytics.TrackEvent("Dispatch Call Info Selected");
                    PushModalPageModel<DispatchCallInfoDetailPageModel>(value);
                }
                RaisePropertyChanged(nameof(SelectedDispatchCall));
            }
        }

        /// <summary>
        /// This setter and the two after it raise a change on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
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

        public DateTime? LastUpdatedDate
        {
            get => _lastUpdatedDate;
            set
            {
                _lastUpdatedDate = value;
                RaisePropertyChanged(nameof(LastUpdatedDate));
            }
        }

        public ICommand RefreshDispatchCallListCommand { get; private set; }

        public DispatchCallInfoListPageModel(IDispatchCallInfoData dispatchCallInfoData, IDispatchCallInfoFactory dispatchCallInfoFactory)
        {
            _dispatchCallInfoData = dispatchCallInfoData;
            _dispatchCallInfoFactory = dispatchCallInfoFactory;
            RefreshDispatchCallListCommand = new Command(async () => await RefreshDispatchCallList());
        }

        public async Task Init()
        {
            Analytics.TrackEvent("Dispatch Call Info List Opened");
            LoadDispatchCallListFromCache();

            // In offline mode or without a connection only the cache is shown, with no error
            // toast; the toast appears only on a manual refresh.
            if (!OfflineManager.IsOfflineMode && ConnectivityManager.IsConnected)
            {
                await RefreshDispatchCallList();
            }
        }

        /// <summary>
        /// Newest call first.
        /// </summary>
        public void LoadDispatchCallListFromCache()
        {
            // ToList takes a single snapshot, so the count and the replaced contents come from the
            // same calls.
            var calls = _dispatchCallInfoData.GetDispatchCallListWithChildrenPopulatedFromCache()
                                             .Select(_dispatchCallInfoFactory.Create)
                                             .OrderByDescending(c => c.DispatchCallDateTime)
                                             .ToList();

            RunOnUiThread(() => DispatchCallList.ReplaceRange(calls));
            // The count comes from the local list rather than DispatchCallList, because the
            // UI-thread replace may not have run yet.
            IsNoRecordsFoundLabelVisible = calls.Count == 0;

            // Settings are loaded on every call, so the date shown is the one currently stored and
            // not one from an earlier load.
            ApplicationSettings.Load();
            LastUpdatedDate = ApplicationSettings.DispatchLastUpdatedDateTime;
        }

        /// <summary>
        /// Without a connection the spinner stops with an error; a failed load keeps the cached
        /// list.
        /// </summary>
        private async Task RefreshDispatchCallList()
        {
            // With no connection this returns before the server call, and the list stays as it
            // was.
            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet, 3);
                IsRefreshing = false;
                return;
            }

            try
            {
                await _dispatchCallInfoData.LoadDispatchCallListData();
            }
            catch (Exception ex)
            {
                // The toast shows the exception's message, and execution goes on to reload the
                // cache.
                ErrorToastNotification("Unable to update list   " + ex.Message, 5);
            }

            // Runs after success and after a caught failure alike, so a failed load leaves the
            // previously cached calls on screen.
            LoadDispatchCallListFromCache();
            IsRefreshing = false;
        }
    }
}
