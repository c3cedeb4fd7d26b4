/*
 * Holds one tour and the officer's patrol of it, which the detail, checkpoint, notes and media
 * tabs read through their Parent. Init reads device capabilities, then LoadPatrol finds or creates
 * the patrol for this occurrence and a patrol checkpoint per scheduled checkpoint. LoadPatrol also
 * sets IsReadOnly, CanTimestamp and the toolbar. Starting and ending both go through
 * ChangePatrolStatus, which stores the patrol, logs an activity and runs Sync. Sync reloads the
 * tour, patrol and media, after which the checkpoint and detail tabs are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.GuardTour;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// One tour and the officer's patrol of it, in tabs: details, checkpoints, notes and digital
    /// media. The patrol and its checkpoints are stored when the tour is first opened; starting and
    /// ending the tour change the patrol's status, and every change is synced.
    /// </summary>
    public class GuardTourTabbedPageModel : TalroNorBasePageModel, IGuardTourTabbedPageModel
    {
        private readonly IGuardTourData _guardTourData;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly INfcTagReader _nfcTagReader;
        private IList<Page> _tabList;
        private Page _currentTab;
        /// <summary>
        /// Starts empty, so the toolbar has no items until LoadPatrol calls SetupToolbarItems.
        /// </summary>
        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();
        private ObservableRangeCollection<DigitalMediaBase> _digitalMediaList = new ObservableRangeCollection<DigitalMediaBase>();

        public GuardTourModel GuardTour { get; private set; }

        public GuardTourPatrol GuardTourPatrol { get; set; }

        public int GuardTourId => GuardTour.GuardTourId;

        public int GuardTourGroupId => GuardTour.GroupId;

        public bool IsNfcEnabled { get; set; }

        public bool IsGpsEnabled { get; set; }

        public bool IsBeaconEnabled { get; set; }

        public bool IsBarcodeEnabled { get; set; }

        /// <summary>
        /// Set by LoadPatrol: true once the tour or the patrol is Complete or Incomplete.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Recomputed by LoadPatrol: true only while the tour is in progress and not read-only.
        /// </summary>
        public bool CanTimestamp { get; set; }

        /// <summary>
        /// A null patrol counts as not started.
        /// </summary>
        public bool TourIsStarted => GuardTourPatrol?.GuardPatrolStatusId == (byte)GuardTourPatrolStatus.InProgress;

        /// <summary>
        /// Replaced on each LoadPatrol with one entry per scheduled checkpoint, in schedule order.
        /// </summary>
        public List<GuardTourCheckpointModel> GuardTourCheckpointList { get; set; } = new List<GuardTourCheckpointModel>();

        public ObservableRangeCollection<DigitalMediaBase> DigitalMediaList
        {
            get => _digitalMediaList;
            set
            {
                _digitalMediaList = value;
                RaisePropertyChanged(nameof(DigitalMediaList));
            }
        }

        public IList<Page> TabList
        {
            get => _tabList;
            set
            {
                _tabList = value;
                RaisePropertyChanged(nameof(TabList));
            }
        }

        public Page CurrentTab
        {
            get => _currentTab;
            set
            {
                _currentTab = value;
                RaisePropertyChanged(nameof(CurrentTab));
            }
        }

        public IList<ToolbarItem> ToolBarItemList
        {
            get => _toolBarItemList;
            set
            {
                _toolBarItemList = value;
                RaisePropertyChanged(nameof(ToolBarItemList));
            }
        }

        public ICommand StartTourCommand { get; private set; }

        public ICommand EndTourCommand { get; private set; }

        public GuardTourTabbedPageModel(IGuardTourData guardTourData, ISystemSettingsData systemSettingsData, INfcTagReader nfcTagReader)
        {
            _guardTourData = guardTourData;
            _systemSettingsData = systemSettingsData;
            _nfcTagReader = nfcTagReader;

            CloseCommand = GetTapCommand(() => PopPageModel());
            // The wrapper drops the bool result, which only callers of ExecuteStartTourCommand
            // use.
            StartTourCommand = GetTapCommandAsync(async () => await ExecuteStartTourCommand());
            // The toolbar path asks for confirmation on unfinished checkpoints;
            // ExecuteEndTourCommand itself never asks.
            EndTourCommand = GetTapCommandAsync(ExecuteEndTourFromToolbar);
        }

        public async Task Init(GuardTourModel guardTour)
        {
            Analytics.TrackEvent("Guard Tour Opened");

            GuardTour = guardTour;
            IsBarcodeEnabled = true;
            IsNfcEnabled = _nfcTagReader.IsAvailable();
            IsGpsEnabled = await HasPermission<Xamarin.Essentials.Permissions.LocationWhenInUse>();
            // Beacons are on only when the "EnableBeacon" setting parses as true, so "True"
            // enables them and a missing or unparsable value leaves them off.
            IsBeaconEnabled = bool.TryParse(_systemSettingsData.GetIndividualSystemSetting(null, "EnableBeacon")?.Data, out var beacon) && beacon;

            // The patrol is loaded before the media list, which is keyed by patrol and checkpoint
            // ids, and before the tabs, which read it.
            await LoadPatrol();
            RefreshDigitalMediaList();

            // Each tab is resolved with this page model as its previous page model, which is what
            // their Parent casts back.
            TabList = new List<Page>
            {
                ResolvePageModel<GuardTourDetailPageModel>(null, this),
                ResolvePageModel<GuardTourCheckpointPageModel>(null, this),
                ResolvePageModel<GuardTourNotePageModel>(null, this),
                ResolvePageModel<GuardTourDigitalMediaListPageModel>(null, this)
            };
        }

        /// <summary>
        /// Starts the tour, or resumes it, unless it has ended. Returns whether the tour is under
        /// way afterwards.
        /// </summary>
        public async Task<bool> ExecuteStartTourCommand()
        {
            // An in-progress patrol returns true without logging or storing anything again.
            if (TourIsStarted)
            {
                return true;
            }

            if (IsReadOnly)
            {
                return false;
            }

            Analytics.TrackEvent("Guard Tour Started");

            // An existing StartDate is kept, so resuming a paused patrol keeps its first start
            // time.
            GuardTourPatrol.StartDate = GuardTourPatrol.StartDate ?? DateTime.UtcNow;
            GuardTourPatrol.Claimed = true;
            await ChangePatrolStatus(GuardTourPatrolStatus.InProgress);
            // ChangePatrolStatus ends with Sync reloading the patrol, so the result reflects the
            // reloaded status.
            return TourIsStarted;
        }

        /// <summary>
        /// Ends the tour: Complete when every checkpoint is, else Incomplete.
        /// </summary>
        public async Task ExecuteEndTourCommand()
        {
            Analytics.TrackEvent("Guard Tour Ended");

            // EndDate is overwritten on each call.
            GuardTourPatrol.EndDate = DateTime.UtcNow;
            // For example, 3 checkpoints with 2 completed end the tour as Incomplete.
            await ChangePatrolStatus(AllCheckpointsAreComplete() ? GuardTourPatrolStatus.Complete : GuardTourPatrolStatus.Incomplete);
        }

        public bool AllCheckpointsAreComplete()
        {
            // A tour with no checkpoints counts as not complete, so it ends Incomplete and the
            // toolbar asks for confirmation first.
            return GuardTourCheckpointList.Count > 0 && GuardTourCheckpointList.All(c => c.Completed);
        }

        /// <summary>
        /// Pushes the local changes and pulls the tours again when online, shows the status changes
        /// the server reported, then reloads the patrol, checkpoints and media from the device.
        /// </summary>
        public async Task Sync()
        {
            if (!OfflineManager.IsOfflineMode)
            {
                try
                {
                    var notifications = await _guardTourData.SyncAsync();
                    if (notifications?.Count > 0)
                    {
                        await PushModalPageModelAsync<GuardTourStatusNotificationPageModel>(notifications);
                    }
                }
                catch (Exception ex)
                {
                    // A failed sync is handled here and the local reload below still runs.
                    ProcessSyncException(ex);
                }
            }

            // The tour is re-read from the cache for the same occurrence dates, and the previous
            // one is kept if none is found.
            GuardTour = _guardTourData.GetGuardTourById(GuardTourId, GuardTour.StartDate, GuardTour.EndDate) ?? GuardTour;
            await LoadPatrol();
            RefreshDigitalMediaList();
        }

        /// <summary>
        /// The patrol's own media and its checkpoints' media, active ones only.
        /// </summary>
        public void RefreshDigitalMediaList()
        {
            var media = new List<DigitalMediaBase>();
            // Without a patrol, the media list becomes empty.
            if (GuardTourPatrol != null)
            {
                media.AddRange(_guardTourData.GetGuardTourPatrolDigitalMedia(GuardTourPatrol.GuardTourPatrolId.ToString()).Where(m => !m.IsInactive));
                // Checkpoint media ids come from the current GuardTourCheckpointList, so
                // LoadPatrol must run before this.
                media.AddRange(_guardTourData.GetGuardTourPatrolCheckpointDigitalMedia(GuardTourCheckpointList.Select(c => c.Checkpoint.GuardTourPatrolCheckpointId.ToString()).ToArray()));
            }

            RunOnUiThread(() => DigitalMediaList.ReplaceRange(media));
        }

        private async Task ExecuteEndTourFromToolbar()
        {
            // Confirmation is needed only when some checkpoint is unfinished; declining leaves the
            // tour running.
            if (!AllCheckpointsAreComplete()
                && !await DisplayConfirmation("End Tour", "Not every checkpoint is complete. Are you sure you want to end the tour?"))
            {
                return;
            }

            await ExecuteEndTourCommand();
        }

        private async Task ChangePatrolStatus(GuardTourPatrolStatus status)
        {
            // The status is set on the in-memory patrol, which is then written whole to its sync
            // table.
            GuardTourPatrol.GuardPatrolStatusId = (byte)status;
            await _guardTourData.GetSyncTable<GuardTourPatrol>().UpdateAsync(GuardTourPatrol);
            // Every status change logs an activity whose detail is the upper-cased enum name; for
            // example, InProgress gives "INPROGRESS".
            await _guardTourData.GetSyncTable<GuardTourPatrolActivity>().InsertAsync(new GuardTourPatrolActivity
            {
                ActivityType = GuardTourPatrolActivityType.StatusChanged,
                GuardTourPatrolId = GuardTourPatrol.GuardTourPatrolId,
                GuardPatrolStatusId = (byte)status,
                Recorder = CurrentUserId,
                RecordDate = DateTime.UtcNow,
                Detail = status.ToString().ToUpperInvariant()
            });

            // Sync reloads the patrol, IsReadOnly, CanTimestamp and the toolbar from the stored
            // data.
            await Sync();

            // Only the checkpoint and detail tabs are refreshed; the other tabs are left alone.
            foreach (var tab in TabList ?? new List<Page>())
            {
                (tab.BindingContext as GuardTourCheckpointPageModel)?.RefreshCheckpointPageProperties();
                (tab.BindingContext as GuardTourDetailPageModel)?.UpdateGuardTourModel();
            }
        }

        /// <summary>
        /// Finds the officer's patrol of this tour occurrence, storing a new one with a record per
        /// scheduled checkpoint the first time, and builds the checkpoint list from them.
        /// </summary>
        private async Task LoadPatrol()
        {
            var patrolTable = _guardTourData.GetSyncTable<GuardTourPatrol>();
            // Only active patrols of this tour's schedule id are considered.
            var patrols = patrolTable.Where(p => p.GuardTourScheduleId == GuardTour.GuardTourId && !p.IsInactive).ToList();
            // The patrol for this occurrence's start date is preferred; otherwise any active
            // patrol of the tour is used.
            GuardTourPatrol = patrols.FirstOrDefault(p => p.OccurrenceStartDate == GuardTour.StartDate) ?? patrols.FirstOrDefault();

            var scheduledCheckpoints = _guardTourData.GetGuardTourScheduledCheckpointsByGuardTourId(GuardTour.GuardTourId);

            // On first open, the patrol starts as Scheduled or, for an unscheduled tour, as
            // Unscheduled.
            if (GuardTourPatrol == null)
            {
                GuardTourPatrol = new GuardTourPatrol
                {
                    GuardTourScheduleId = GuardTour.GuardTourId,
                    GroupId = GuardTour.GroupId,
                    GuardPatrolStatusId = (byte)(GuardTour.IsUnscheduled() ? GuardTourPatrolStatus.Unscheduled : GuardTourPatrolStatus.Scheduled),
                    OccurrenceStartDate = GuardTour.StartDate,
                    OccurrenceEndDate = GuardTour.EndDate,
                    Recorder = CurrentUserId
                };
                await patrolTable.InsertAsync(GuardTourPatrol);
            }

            var checkpointTable = _guardTourData.GetSyncTable<GuardTourPatrolCheckpoint>();
            // The patrol id is read after any insert above, so new checkpoints link to the patrol
            // as stored.
            var patrolCheckpoints = checkpointTable.Where(c => c.GuardTourPatrolId == GuardTourPatrol.GuardTourPatrolId).ToList();
            var checkpoints = new List<GuardTourCheckpointModel>();

            // The list follows the scheduled checkpoints; stored patrol checkpoints with no
            // scheduled match are left out.
            foreach (var scheduledCheckpoint in scheduledCheckpoints)
            {
                // Scheduled and patrol checkpoints are matched by schedule checkpoint id, and a
                // missing match gets a new record that copies the location ids.
                var patrolCheckpoint = patrolCheckpoints.FirstOrDefault(c => c.GuardTourScheduleCheckpointId == scheduledCheckpoint.GuardTourScheduledCheckpointId);
                if (patrolCheckpoint == null)
                {
                    patrolCheckpoint = new GuardTourPatrolCheckpoint
                    {
                        GuardTourPatrolId = GuardTourPatrol.GuardTourPatrolId,
                        GuardTourScheduleId = GuardTour.GuardTourId,
                        GuardTourScheduleCheckpointId = scheduledCheckpoint.GuardTourScheduledCheckpointId,
                        LocationId = scheduledCheckpoint.LocationId,
                        LocationBarcodeId = scheduledCheckpoint.LocationBarcodeId,
                        LocationBeaconId = scheduledCheckpoint.LocationBeaconId,
                        LocationGeolocationId = scheduledCheckpoint.LocationGeolocationId,
                        LocationNfcId = scheduledCheckpoint.LocationNfcId,
                        Name = scheduledCheckpoint.Name,
                        Recorder = CurrentUserId
                    };
                    await checkpointTable.InsertAsync(patrolCheckpoint);
                }

                var locationDynamicForms = _guardTourData.GetGuardTourLocationDynamicFormsByLocation(scheduledCheckpoint.LocationId, scheduledCheckpoint.Name ?? string.Empty);
                // The last argument is true only for the first checkpoint, because checkpoints is
                // still empty then.
                checkpoints.Add(new GuardTourCheckpointModel(scheduledCheckpoint, patrolCheckpoint, locationDynamicForms, checkpoints.Count == 0));
            }

            GuardTourCheckpointList = checkpoints;

            // Either the tour's status or the patrol's status can make the tour read-only.
            IsReadOnly = GuardTour.IsCompleted() || GuardTour.IsIncomplete()
                         || GuardTourPatrol.GuardPatrolStatusId == (byte)GuardTourPatrolStatus.Complete
                         || GuardTourPatrol.GuardPatrolStatusId == (byte)GuardTourPatrolStatus.Incomplete;
            CanTimestamp = TourIsStarted && !IsReadOnly;
            SetupToolbarItems();
        }

        private void SetupToolbarItems()
        {
            // Close is always shown. When the tour is not read-only, End Tour is added while it is
            // started and Start Tour otherwise.
            var toolbarItems = new List<ToolbarItem> { new ToolbarItem { Text = "Close", Command = CloseCommand } };

            if (!IsReadOnly)
            {
                toolbarItems.Add(TourIsStarted
                    ? new ToolbarItem { Text = "End Tour", Command = EndTourCommand }
                    : new ToolbarItem { Text = "Start Tour", Command = StartTourCommand });
            }

            // The new toolbar list is assigned on the UI thread.
            RunOnUiThread(() => ToolBarItemList = toolbarItems);
        }
    }
}
