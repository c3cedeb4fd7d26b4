/*
 * Holds a daily log record and an editable DailyLogModel made from it by the factory, plus a
 * cloned baseline taken whenever the model is set. Init builds the model, settles read-only mode,
 * then the toolbar and the four tabs, each resolved with this page model as its parent, and loads
 * the child lists. A save checks permission and changes, copies the model into the record in
 * RefreshDto, inserts or updates it in the sync table, and then calls Sync. Sync pulls from the
 * server when online, and RefreshChanges reloads the record, model and lists from the local
 * tables. Closing offers to save, to save and start a new log at the same property, or to discard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories.iTrak;
using TalroNor.Mobile.Forms.Models.iTrak;
using TalroNor.Mobile.Forms.Pages.iTrak.DailyLog;
using TalroNor.Mobile.Resources;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    /// <summary>
    /// Creates or edits a daily log through its tabs (details, info from, media, incident files).
    /// The record is written to the DailyLog sync table and synced; the tabs save it first when
    /// they need its id.
    /// </summary>
    public class DailyLogTabbedPageModel : ITrakBasePageModel, IDailyLogTabbedPageModel
    {
        private readonly IDailyLogData _dailyLogData;
        private readonly IDailyLogModelFactory _dailyLogModelFactory;
        private readonly IGlobalSettingsData _globalSettingsData;

        /// <summary>
        /// A daily log, or an incident file standing as the daily log it made of itself.
        /// </summary>
        private IDailyLog _dailyLog;

        private DailyLogModel _dailyLogModel;
        /// <summary>
        /// Compared against the live model in HasChanges, restored by Close Without Saving, and
        /// passed back when the page pops after the record was lost.
        /// </summary>
        private DailyLogModel _dailyLogModelOriginal;

        private bool _isReadOnly;
        private IList<Page> _tabPageList;
        /// <summary>
        /// Starts as an empty list, so a binding has a list before Init fills it.
        /// </summary>
        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();

        public ICommand SaveCommand { get; }

        public DailyLogModel DailyLogModel
        {
            get => _dailyLogModel;
            set
            {
                _dailyLogModel = value;

                // The clone is the baseline HasChanges compares against.
                _dailyLogModelOriginal = value?.Clone();

                RaisePropertyChanged(nameof(DailyLogModel));
            }
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged(nameof(IsReadOnly));
                }
            }
        }

        /// <summary>
        /// Temporary records are shown as saving to the device rather than syncing.
        /// </summary>
        public bool IsTemporary => Record.IsTemporary;

        public IList<Page> TabPageList
        {
            get => _tabPageList;
            set
            {
                if (!Equals(_tabPageList, value))
                {
                    _tabPageList = value;
                    RaisePropertyChanged(nameof(TabPageList));
                }
            }
        }

        public IList<ToolbarItem> ToolBarItemList
        {
            get => _toolBarItemList;
            set
            {
                if (!Equals(_toolBarItemList, value))
                {
                    _toolBarItemList = value;
                    RaisePropertyChanged(nameof(ToolBarItemList));
                }
            }
        }

        /// <summary>
        /// Owned here and shared with the media tab, which refreshes it through this page model;
        /// ReplaceRange refills it in place, so bindings keep the same collection.
        /// </summary>
        public ObservableRangeCollection<DigitalMediaBase> DigitalMediaList { get; } = new ObservableRangeCollection<DigitalMediaBase>();

        /// <summary>
        /// An IDailyLog that is not a DtoBase makes this cast throw.
        /// </summary>
        private DtoBase Record => (DtoBase)_dailyLog;

        public DailyLogTabbedPageModel(IDailyLogData dailyLogData, IDailyLogModelFactory dailyLogModelFactory, IGlobalSettingsData globalSettingsData)
        {
            _dailyLogData = dailyLogData;
            _dailyLogModelFactory = dailyLogModelFactory;
            _globalSettingsData = globalSettingsData;

            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            // The toolbar Save passes isTemporary false, so it makes a temporary record permanent,
            // unlike a tab's save, which keeps the default of true.
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand(isTemporary: false));
        }

        /// <summary>
        /// Also called again by Save &amp; Add New with a fresh record; the tabs already built are
        /// kept by SetupTabPageList.
        /// </summary>
        public void Init(IDailyLog dailyLog)
        {
            _dailyLog = dailyLog;

            // The model must stand before the tabs are resolved: their Init reads it.
            DailyLogModel = _dailyLogModelFactory.Create(dailyLog);

            // Read-only mode must be settled before the toolbar is built, because Save is left out
            // when read-only.
            IsReadOnly = GetIsReadOnly();

            if (IsReadOnly)
            {
                Analytics.TrackEvent("Daily Log in Read Only Mode");
            }

            SetupToolbarItems();
            SetupTabPageList();

            // The lists are filled from the local tables by the model's id.
            RefreshDailyLogInfoFroms();
            RefreshDigitalMediaList();
            RefreshDailyLogIncidentFiles();
        }

        /// <summary>
        /// Returns true only when the record was written and the sync after it had no error. It
        /// returns false with no permission, or when nothing changed and force is off. For example,
        /// a tab's call of (false, true, true) shows no toast, writes even an unchanged record, and
        /// keeps a temporary record temporary.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand(bool displayFeedbackToast = true, bool force = false, bool isTemporary = true)
        {
            Analytics.TrackEvent("Daily Log Save Tapped");

            if (!UserCanSave())
            {
                ErrorToastNotification(NotificationResources.ErrorNoPermissionsToSave, 3);
                return false;
            }

            // force writes the record even unchanged, so a tab gets its id before adding a child.
            if (!HasChanges() && !force)
            {
                if (displayFeedbackToast)
                {
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
                }

                return false;
            }

            DisplayLoading(LabelResources.SavingToDevice);

            // A temporary record becomes permanent on a real save; a permanent one stays so.
            if (Record.IsTemporary)
            {
                // For example, a temporary record saved with isTemporary false becomes permanent,
                // while one saved by a tab with true stays temporary.
                Record.IsTemporary = isTemporary;
            }

            await UpdateInsertDailyLog();

            // Passing false leaves the success toast to the check below, so only one is shown.
            var isSuccess = await Sync(false);

            DismissLoading();

            if (displayFeedbackToast && isSuccess)
            {
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully, 3);
            }

            return isSuccess;
        }

        /// <summary>
        /// Offline, the server load is skipped and only the local reload runs. A thrown server
        /// error goes to ProcessSyncException and makes the result false, but the local reload
        /// still takes place.
        /// </summary>
        public async Task<bool> Sync(bool displayFeedbackToast = true)
        {
            // Shows "saving to device" for a temporary record or in offline mode, and "syncing"
            // otherwise.
            DisplayLoading(IsTemporary || OfflineManager.IsOfflineMode ? LabelResources.SavingToDevice : LabelResources.Syncing);

            var hasSyncError = false;

            try
            {
                if (!OfflineManager.IsOfflineMode)
                {
                    await _dailyLogData.LoadDailyLogAndData();
                }
            }
            catch (Exception exception)
            {
                hasSyncError = true;
                ProcessSyncException(exception);
            }

            // The local copy is reloaded even when the server sync failed.
            hasSyncError |= !RefreshChanges();

            if (!hasSyncError && displayFeedbackToast)
            {
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully, 3);
            }

            DismissLoading();

            return !hasSyncError;
        }

        public void RefreshDigitalMediaList()
        {
            // This lookup takes the id as a string, while the info-from and incident file lookups
            // take the Guid.
            var digitalMediaList = _dailyLogData.GetDailyLogDigitalMedia(DailyLogModel.Id.ToString());

            // The collection is bound to the UI, so it is replaced on the UI thread.
            RunOnUiThread(() => DigitalMediaList.ReplaceRange(digitalMediaList));
        }

        public void RefreshDailyLogInfoFroms()
        {
            // The model is caught in a local, so the UI-thread action fills the lists of the model
            // that was read, even if DailyLogModel is replaced before it runs.
            var model = DailyLogModel;
            var infoFroms = _dailyLogData.GetDailyLogInfoFrom(model.Id);

            RunOnUiThread(() => model.DailyLogInfoFroms.ReplaceRange(infoFroms));
        }

        public void RefreshDailyLogIncidentFiles()
        {
            var model = DailyLogModel;
            var incidentFiles = _dailyLogData.GetDailyLogIncidentFiles(model.Id);

            RunOnUiThread(() => model.DailyLogIncidentFiles.ReplaceRange(incidentFiles));
        }

        /// <summary>
        /// Save permission is checked against the creator, property and department, with a missing
        /// department taken as Guid.Empty.
        /// </summary>
        public bool UserCanSave()
        {
            return CheckIfUserCanSave(DailyLogModel.CreatedBy,
                DailyLogModel.PropertyGUID,
                DailyLogModel.DepartmentGUID ?? Guid.Empty,
                ITrakModuleType.DailyLog);
        }

        public bool HasChanges()
        {
            // A temporary record always counts as changed, so its first real save writes it.
            return Record.IsTemporary || !Equals(_dailyLogModel, _dailyLogModelOriginal) || RetrySaveToServer();
        }

        /// <summary>
        /// Reloads the record and its lists from the local tables after a save or sync. A record
        /// gone from the table locks the screen and goes back.
        /// </summary>
        public bool RefreshChanges()
        {
            // A record with an empty id was never stored, so there is nothing to reload, and this
            // counts as success.
            if (_dailyLog.DailyLogId == Guid.Empty)
            {
                return true;
            }

            var dailyLog = _dailyLogData.GetSyncTableDailyLogById(_dailyLog.DailyLogId);

            if (dailyLog == null)
            {
                // Read-only mode blocks further edits while the alert shows; once it is dismissed,
                // the page pops, handing back the original model.
                IsReadOnly = true;

                DisplayAlert(NotificationResources.ErrorTitle, NotificationResources.ErrorTheCurrentRecordNoLongerExists, "Ok")
                    .ContinueWith(async t => await PopToPreviousPageModelAsync(_dailyLogModelOriginal));

                return false;
            }

            _dailyLog = dailyLog;
            // The setter takes a new baseline from the reloaded record, so edits that were just
            // saved no longer count as changes.
            DailyLogModel = _dailyLogModelFactory.Create(dailyLog);

            RefreshDailyLogInfoFroms();
            RefreshDigitalMediaList();
            RefreshDailyLogIncidentFiles();

            return true;
        }

        public void RemoveTemporaryRecord()
        {
            // Only a stored temporary record is marked inactive; one never written needs nothing.
            if (!Record.IsTemporary || _dailyLog.DailyLogId == Guid.Empty)
            {
                return;
            }

            // The record is marked inactive in the table, not deleted.
            Record.IsInactive = true;

            _dailyLogData.GetSyncTable<global::iTrak.Mobile.DTO.DailyLog.DailyLog>().UpdateAsync((global::iTrak.Mobile.DTO.DailyLog.DailyLog)_dailyLog);
        }

        /// <summary>
        /// Copies the model's fields into the daily log record and returns it.
        /// </summary>
        public IDailyLog RefreshDto()
        {
            // Any IDailyLog other than a DailyLog, such as an incident file standing in as a daily
            // log, is returned unchanged.
            if (!(_dailyLog is global::iTrak.Mobile.DTO.DailyLog.DailyLog dailyLog))
            {
                return _dailyLog;
            }

            dailyLog.DailyLogId = DailyLogModel.Id;
            dailyLog.Number = DailyLogModel.Number;
            dailyLog.PropertyGUID = DailyLogModel.PropertyGUID;
            dailyLog.DepartmentGUID = DailyLogModel.DepartmentGUID;
            dailyLog.OccurredDate = DailyLogModel.OccurredDate;
            // When the end date is hidden, null is written, which clears any stored end date.
            dailyLog.EndDate = DailyLogModel.IsEndDateTimeVisible ? DailyLogModel.EndDateTime : null;
            dailyLog.Topic = DailyLogModel.Topic;
            dailyLog.IsHighPriority = DailyLogModel.IsHighPriority;
            dailyLog.Reference = DailyLogModel.Reference;
            dailyLog.Synopsis = DailyLogModel.Synopsis;
            dailyLog.Status = DailyLogModel.Status;
            dailyLog.SecondaryOperator = DailyLogModel.SecondaryOperator;
            dailyLog.Action = DailyLogModel.Action;
            dailyLog.CreatedBy = DailyLogModel.CreatedBy;
            dailyLog.CreatedDate = DailyLogModel.CreatedDate;
            dailyLog.ClosedBy = DailyLogModel.ClosedBy;
            dailyLog.ClosedDate = DailyLogModel.ClosedDate;

            // As in the incident file, a property is written only once one is picked, while an
            // empty location or sub location clears the stored text.
            if (!string.IsNullOrWhiteSpace(DailyLogModel.Property.AutoCompleteObjectStringId))
            {
                dailyLog.Property = DailyLogModel.Property.AutoCompleteObjectText;
            }

            dailyLog.Location = !string.IsNullOrWhiteSpace(DailyLogModel.Location.AutoCompleteObjectStringId) ? DailyLogModel.Location.AutoCompleteObjectText : string.Empty;
            dailyLog.SubLocation = !string.IsNullOrWhiteSpace(DailyLogModel.SubLocation.AutoCompleteObjectStringId) ? DailyLogModel.SubLocation.AutoCompleteObjectText : string.Empty;

            return dailyLog;
        }

        private async Task UpdateInsertDailyLog()
        {
            // RefreshDto returns the record itself, so this cast throws for any IDailyLog other
            // than a DailyLog.
            var dailyLog = (global::iTrak.Mobile.DTO.DailyLog.DailyLog)RefreshDto();
            var dailyLogTable = _dailyLogData.GetSyncTable<global::iTrak.Mobile.DTO.DailyLog.DailyLog>();

            // An empty id means a new record: the insert gives it its id.
            if (dailyLog.DailyLogId == Guid.Empty)
            {
                await dailyLogTable.InsertAsync(dailyLog);
            }
            else
            {
                await dailyLogTable.UpdateAsync(dailyLog);
            }
        }

        /// <summary>
        /// An incident file's own daily log is edited through the incident file, so here it is
        /// read-only. Otherwise as for an incident file: a numbered record is locked when mobile
        /// editing is off, write permission opens it editable, read permission read-only.
        /// </summary>
        private bool GetIsReadOnly()
        {
            if (DailyLogModel.IsAutoGenerated)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(DailyLogModel.Number) && !_globalSettingsData.GetGlobalSettings().AllowMobileAppToEditRecords)
            {
                return true;
            }

            var departmentGuid = DailyLogModel.DepartmentGUID ?? Guid.Empty;

            // The closed state is passed along, so a closed log can be judged differently from an
            // open one.
            if (CheckIfUserCanSave(DailyLogModel.CreatedBy, DailyLogModel.PropertyGUID, departmentGuid, ITrakModuleType.DailyLog, DailyLogModel.ClosedDate.HasValue))
            {
                return false;
            }

            return CheckIfUserCanRead(DailyLogModel.CreatedBy, DailyLogModel.PropertyGUID, departmentGuid, ITrakModuleType.DailyLog);
        }

        private void SetupTabPageList()
        {
            // Tabs that stand are kept, so their state survives a second call.
            TabPageList = new List<Page>
            {
                TabPageList?.FirstOrDefault(x => x is DailyLogDetailPage) ?? ResolvePageModel<DailyLogDetailPageModel>(null, this),
                TabPageList?.FirstOrDefault(x => x is DailyLogInfoFromListPage) ?? ResolvePageModel<DailyLogInfoFromListPageModel>(null, this),
                TabPageList?.FirstOrDefault(x => x is DailyLogDigitalMediaListPage) ?? ResolvePageModel<DailyLogDigitalMediaListPageModel>(null, this),
                TabPageList?.FirstOrDefault(x => x is DailyLogIncidentFileListPage) ?? ResolvePageModel<DailyLogIncidentFileListPageModel>(null, this)
            };
        }

        /// <summary>
        /// Close is always present; Save is added only when the log is editable.
        /// </summary>
        private void SetupToolbarItems()
        {
            var toolbarItemList = new List<ToolbarItem>
            {
                new ToolbarItem { Text = "Close", Command = CloseCommand }
            };

            if (!IsReadOnly)
            {
                toolbarItemList.Add(new ToolbarItem { Text = "Save", Command = SaveCommand });
            }

            ToolBarItemList = toolbarItemList;
        }

        /// <summary>
        /// A read-only log keeps the default selection and closes without saving straight away. An
        /// editable log with no changes shows a toast and also closes without saving.
        /// </summary>
        private async Task ExecuteCloseCommand()
        {
            var selection = "Close Without Saving";

            if (!IsReadOnly)
            {
                var canCreate = CheckIfUserCanCreate(DailyLogModel.PropertyGUID, DailyLogModel.DepartmentGUID ?? Guid.Empty, ITrakModuleType.DailyLog);

                // Save & Add New is offered only to a user who may create daily logs at this
                // property and department.
                var buttons = canCreate
                    ? new[] { "Save & Close", "Save & Add New", "Close Without Saving" }
                    : new[] { "Save & Close", "Close Without Saving" };

                if (HasChanges())
                {
                    // Cancel matches no branch below, so the screen stays open.
                    selection = await DisplayActionSheet("Close", "Cancel", null, buttons);
                }
                else
                {
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
                }
            }

            try
            {
                if (selection == "Save & Close")
                {
                    Analytics.TrackEvent("Daily Log Save & Close Tapped");

                    if (await ExecuteSaveCommand(isTemporary: false))
                    {
                        // The saved record is handed back to the page below.
                        PopPageModel(_dailyLog);
                    }
                }
                else if (selection == "Save & Add New")
                {
                    Analytics.TrackEvent("Daily Log Save & Add New Tapped");

                    if (await ExecuteSaveCommand(isTemporary: false))
                    {
                        // Re-runs Init on a new log at the same property; the tab pages stay and
                        // read the new model.
                        Init(_dailyLogData.NewDailyLog(new Property
                        {
                            Id = DailyLogModel.PropertyGUID,
                            Name = DailyLogModel.Property.AutoCompleteObjectText
                        }));
                    }
                }
                else if (selection == "Close Without Saving")
                {
                    Analytics.TrackEvent("Daily Log Close Without Saving Tapped");

                    // The model is set back to the baseline (which also takes a fresh clone)
                    // before the temporary record is dropped and the page pops.
                    DailyLogModel = _dailyLogModelOriginal;
                    RemoveTemporaryRecord();
                    PopPageModel(_dailyLogModelOriginal);
                }
            }
            catch (Exception)
            {
                // Clears any loading indicator left by a save that threw, then reports the
                // failure.
                DismissLoading();
                ErrorToastNotification(NotificationResources.ErrorFailedToSave, 3);
            }
        }
    }
}
