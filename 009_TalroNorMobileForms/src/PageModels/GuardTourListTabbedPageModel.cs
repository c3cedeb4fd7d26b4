using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Enums;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO.GuardTour;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The officer's tours in three tabs (mine, unassigned, search), all read from the local cache;
    /// a sync refreshes the cache from the server and every tab with it.
    /// </summary>
    public class GuardTourListTabbedPageModel : TalroNorBasePageModel
    {
        private readonly IGuardTourData _guardTourData;
        private readonly ICacheManager _cacheManager;
        private IList<Page> _tabList;

        public string Title => _guardTourData.GetGuardTourModuleName();

        public IList<Page> TabList
        {
            get => _tabList;
            set
            {
                _tabList = value;
                RaisePropertyChanged(nameof(TabList));
            }
        }

        /// <summary>
        /// The checkpoints whose beacons are being ranged, kept here so ranging started on one tour
        /// can be stopped from another.
        /// </summary>
        public List<GuardTourCheckpointModel> CurrentCheckpointBeaconsRangeList { get; set; }

        public GuardTourListTabbedPageModel(IGuardTourData guardTourData, ICacheManager cacheManager)
        {
            _guardTourData = guardTourData;
            _cacheManager = cacheManager;
        }

        public async Task Init()
        {
            Analytics.TrackEvent("Guard Tour List Opened");

            TabList = new List<Page>
            {
                ResolvePageModel<GuardTourListMyToursPageModel>(null, this),
                ResolvePageModel<GuardTourListUnassignedToursPageModel>(null, this),
                ResolvePageModel<GuardTourListSearchToursPageModel>(null, this)
            };

            // In guard-tour mode the login opens this list before it creates the offline sync tables
            // and loads the cache: the list syncs once the tours have loaded.
            ApplicationSettings.Load();
            while (ApplicationSettings.GuardTourMode == GuardTourMode.GuardTourStandAlone && _cacheManager.IsGuardTourCacheLoading())
            {
                await Task.Delay(TimeSpan.FromSeconds(1));
            }

            await ExecuteIfNotBusy(SyncAsync);
        }

        /// <summary>
        /// Online, the tours are loaded from the server and any status changes it reports are shown;
        /// the tabs are then refreshed from the cache, also when offline or when the load failed.
        /// </summary>
        public async Task SyncAsync()
        {
            if (!OfflineManager.IsOfflineMode)
            {
                try
                {
                    var notifications = await _guardTourData.LoadGuardToursAndData(new GuardTourServerFilters { OfficerId = CurrentUserId });
                    if (notifications?.Count > 0)
                    {
                        await PushModalPageModelAsync<GuardTourStatusNotificationPageModel>(notifications);
                    }
                }
                catch (Exception ex)
                {
                    ProcessSyncException(ex);
                }
            }

            RefreshTabs();
        }

        public void RefreshTabs()
        {
            foreach (var tab in TabList ?? new List<Page>())
            {
                (tab.BindingContext as GuardTourListTabPageModelBase)?.RefreshList();
            }
        }
    }
}
