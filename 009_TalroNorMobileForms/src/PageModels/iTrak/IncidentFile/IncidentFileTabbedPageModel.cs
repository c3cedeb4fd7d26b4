/*
 * Runs a tabbed editor for one incident file. Init takes the stored record, builds an editable
 * model plus a baseline copy, decides read-only mode, then builds the toolbar and the tab pages,
 * which get this page model as their parent. Saving copies the model onto the record, writes it to
 * the local sync table and may update the linked daily log. It then reloads and rebuilds the model
 * from the stored row. Every method shares the record, the model and its baseline, so each
 * assignment of IncidentFileModel resets what counts as unsaved.
 */
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories.iTrak;
using TalroNor.Mobile.Forms.Models.iTrak;
using TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile;
using TalroNor.Mobile.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    public class IncidentFileTabbedPageModel : ITrakBasePageModel, IITrakTabbedPageModel
    {
        #region Private Fields
        /// <summary>
        /// Data access for incident files: sync tables, lookups of the saved row, and the
        /// narrative, media and participant lists.
        /// </summary>
        private readonly IIncidentFileData _incidentFileData;
        private readonly IIncidentFileModelFactory _incidentFileModelFactory;
        /// <summary>
        /// Used to read and update the daily log linked to the incident file, and to read its
        /// digital media for copying.
        /// </summary>
        private readonly IDailyLogData _dailyLogData;
        private readonly IGlobalSettingsData _globalSettingsData;

        /// <summary>
        /// The persisted record. RefreshDto writes the model's values back onto it before each
        /// insert or update, and RefreshChanges replaces it with the row re-read from the sync
        /// table.
        /// </summary>
        private global::iTrak.Mobile.DTO.IncidentFile.IncidentFile _incidentFile;

        /// <summary>
        /// Editable model that the tab pages bind to; the factory builds it from _incidentFile.
        /// </summary>
        private IncidentFileModel _incidentFileModel;
        /// <summary>
        /// Baseline taken whenever IncidentFileModel is assigned. HasChanges compares the model
        /// against it, and "Close Without Saving" restores it and passes it back to the previous
        /// page.
        /// </summary>
        private IncidentFileModel _incidentFileModelOriginal;

        private bool _isReadOnly;

        private IList<Page> _tabPageList;
        private Page _selectedTab;
        #endregion

        #region Public Properties
        public ICommand SaveCommand { get; private set; }
        public ICommand ReloadIncidentFileSpecificDropdownsCommand { get; private set; }

        public IncidentFileModel IncidentFileModel
        {
            get => _incidentFileModel;
            set
            {
                _incidentFileModel = value;

                // Every assignment takes a new baseline, so a model rebuilt after a save counts as
                // unchanged. Assigning null leaves a null baseline.
                _incidentFileModelOriginal = value?.Clone();
                
                RaisePropertyChanged(nameof(IncidentFileModel));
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
        public IList<Page> TabPageList
        {
            get => _tabPageList;
            set
            {
                // Equals here compares references, so a new list always raises the change even if
                // it holds the same pages.
                if (!Equals(_tabPageList, value))
                {
                    _tabPageList = value;
                    RaisePropertyChanged(nameof(TabPageList));
                }
            }
        }
        public Page SelectedTab
        {
            get => _selectedTab;
            set
            {
                if (_selectedTab != value)
                {
                    _selectedTab = value;
                    RaisePropertyChanged(nameof(SelectedTab));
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
        public ObservableRangeCollection<global::iTrak.Mobile.DTO.DigitalMediaBase> DigitalMediaList
        {
            get => _digitalMediaList;
            set
            {
                if (_digitalMediaList != value)
                {
                    _digitalMediaList = value;
                    RaisePropertyChanged(nameof(DigitalMediaList));
                }
            }
        }
        public ObservableRangeCollection<global::iTrak.Mobile.DTO.IncidentFile.IncidentFileNarrative> IncidentFileNarrativeList
        {
            get => _incidentFileNarrativeList;
            set
            {
                if (_incidentFileNarrativeList != value)
                {
                    _incidentFileNarrativeList = value;
                    RaisePropertyChanged(nameof(IncidentFileNarrativeList));
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts as non-null empty collections, so bindings and the ReplaceRange calls in the
        /// Refresh methods always have a target.
        /// </summary>
        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();
        private ObservableRangeCollection<global::iTrak.Mobile.DTO.DigitalMediaBase> _digitalMediaList = new ObservableRangeCollection<global::iTrak.Mobile.DTO.DigitalMediaBase>();
        private ObservableRangeCollection<global::iTrak.Mobile.DTO.IncidentFile.IncidentFileNarrative> _incidentFileNarrativeList = new ObservableRangeCollection<global::iTrak.Mobile.DTO.IncidentFile.IncidentFileNarrative>();

        public IncidentFileTabbedPageModel(IIncidentFileData incidentFileData, IIncidentFileModelFactory incidentFileModelFactory, IDailyLogData dailyLogData, IGlobalSettingsData globalSettingsData)
        {
            _incidentFileData = incidentFileData;
            _incidentFileModelFactory = incidentFileModelFactory;
            _dailyLogData = dailyLogData;
            _globalSettingsData = globalSettingsData;

            // CloseCommand comes from the base page model; here it is pointed at the close flow
            // with its save and discard choices.
            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            // The toolbar Save passes isTemporary false. That runs validation and clears the
            // temporary flag, unlike ExecuteSaveCommand's default of true.
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand(isTemporary: false));
        }

        /// <summary>
        /// The order matters. GetIsReadOnly reads the model, so the model must exist first.
        /// SetupToolbarItems reads IsReadOnly. Media copying comes last because it saves the
        /// record.
        /// </summary>
        public async Task Init(global::iTrak.Mobile.DTO.IncidentFile.IncidentFile incidentFile)
        {
            _incidentFile = incidentFile;

            IncidentFileModel = _incidentFileModelFactory.Create(incidentFile);

            IsReadOnly = GetIsReadOnly();

            if (IsReadOnly)
            {
                Analytics.TrackEvent("Incident File in Read Only Mode");
            }

            SetupToolbarItems();
            SetupTabPageList();

            // Copies daily-log media into the file only when the record's CopyMedia flag is set;
            // otherwise it returns at once.
            await ProcessIncidentFileDigitalMedia();
        }

        /// <summary>
        /// Returns true only when a save happened and the follow-up Sync succeeded. It returns
        /// false on a permission failure, on validation errors, or when there is nothing to save.
        /// force skips the HasChanges test, for example when media copying needs the record stored
        /// first.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand(bool displayFeedbackToast = true, bool force = false, bool isTemporary = true)
        {
            Analytics.TrackEvent("Incident File Save Tapped");

            if (!UserCanSave())
            {
                ErrorToastNotification(NotificationResources.ErrorNoPermissionsToSave, 3);
                return false;
            }

            if (HasChanges() || force)
            {
                // A null result means valid. With isTemporary true no checks run at all.
                var validationErrors = ValidateFields(isTemporary);

                if (validationErrors != null)
                {
                    await AlertNotificationAsync(NotificationResources.WarningTitle, validationErrors);
                    return false;
                }

                DisplayLoading(LabelResources.SavingToDevice);

                // The temporary flag can only be lowered. A temporary record saved with
                // isTemporary false becomes permanent, and a permanent record is never made
                // temporary again.
                if (_incidentFile.IsTemporary)
                {
                    _incidentFile.IsTemporary = isTemporary;
                }

                await UpdateInsertIncidentFile();

                // Sync is told not to show its own toast so only the one below appears.
                var isSuccess = await Sync(false);

                DismissLoading();

                if (displayFeedbackToast && isSuccess)
                {
                    SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully, 3);
                }

                return isSuccess;
            }

            if (displayFeedbackToast)
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
            }
            return false;
        }

        /// <summary>
        /// Reloads server data unless offline, then re-reads this record from the sync table.
        /// Returns false if the load threw or the record has disappeared.
        /// </summary>
        public async Task<bool> Sync(bool displayFeedbackToast = true)
        {
            // Temporary records and offline mode only save locally, so the loading label says
            // saving rather than syncing.
            if (_incidentFile.IsTemporary || OfflineManager.IsOfflineMode)
            {
                DisplayLoading(LabelResources.SavingToDevice);
            }
            else
            {
                DisplayLoading(LabelResources.Syncing);
            }

            var hasSyncError = false;

            try
            {
                if (!OfflineManager.IsOfflineMode)
                {
                    await _incidentFileData.LoadIncidentFileAndData();
                }
            }
            catch (Exception exception)
            {
                hasSyncError = true;
                ProcessSyncException(exception);
            }

            // The compound assignment always runs RefreshChanges, so the local row is re-read even
            // when the server load failed.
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
            // Looks up media by the file id as a string, while narratives and participants below
            // take the Guid itself.
            var digitalMediaList = _incidentFileData.GetIncidentFileDigitalMedia(new[] { IncidentFileModel.IncidentFileId.ToString() });

            // The query runs on the calling thread; only the change to the bound collection is
            // marshalled to the UI thread.
            RunOnUiThread(() =>
            {
                DigitalMediaList.ReplaceRange(digitalMediaList);
            });
        }

        public void RefreshIncidentFileNarrativeList()
        {
            var narrativeList = _incidentFileData.GetIncidentFileNarratives(new[] { IncidentFileModel.IncidentFileId });

            RunOnUiThread(() =>
            {
                IncidentFileNarrativeList.ReplaceRange(narrativeList);
            });
        }

        public void RefreshParticipants()
        {
            var participants = _incidentFileData.GetIncidentFileParticipants(new[] { IncidentFileModel.IncidentFileId })
                .OrderBy(x => x.PersonType.ToString());

            RunOnUiThread(() =>
            {
                IncidentFileModel.Participants.ReplaceRange(participants);
            });
        }

        /// <summary>
        /// RefreshDto must run first so the table receives the user's edits, and so the id test
        /// below sees the model's IncidentFileId. An empty id inserts a new row; any other id
        /// updates the existing one.
        /// </summary>
        public async Task UpdateInsertIncidentFile()
        {
            RefreshDto();

            //Update the Daily Log if one exists
            if (IncidentFileModel?.DailyLogId != Guid.Empty
                && _globalSettingsData.GetGlobalSettings().AllowDirectIncidentCreation)
            {
                // Pushes property, location, sub-location, reference and synopsis to the linked
                // daily log. This runs only when the file has a daily log id and the global
                // setting AllowDirectIncidentCreation is on.
                await UpdateDailyLogSharedProperties();
            }

            var incidentFileTable = _incidentFileData.GetSyncTable<global::iTrak.Mobile.DTO.IncidentFile.IncidentFile>();
            if (_incidentFile.IncidentFileId == Guid.Empty)
            {
                await incidentFileTable.InsertAsync(_incidentFile);
            }
            else
            {
                await incidentFileTable.UpdateAsync(_incidentFile);
            }
        }

        public bool UserCanSave()
        {
            // DepartmentGUID must have a value, because .Value throws on an empty nullable. The
            // last argument is false here, while GetIsReadOnly passes whether ClosedDate is set.
            return CheckIfUserCanSave(IncidentFileModel.CreatedBy,
                IncidentFileModel.PropertyGUID,
                IncidentFileModel.DepartmentGUID.Value,
                ITrakModuleType.IncidentFile, false);
        }

        public bool HasChanges()
        {
            // A temporary record always counts as changed, so it is saved even when untouched.
            // Otherwise the model is compared with its baseline through Equals, and
            // RetrySaveToServer can also force a save.
            return _incidentFile.IsTemporary || !Equals(_incidentFileModel, _incidentFileModelOriginal) || RetrySaveToServer();
        }

        public bool RefreshChanges()
        {
            // A record without an id has no stored row to reload, so it counts as success and is
            // left as it is.
            if (_incidentFile.IncidentFileId == Guid.Empty)
            {
                return true;
            }

            var incidentFile = _incidentFileData.GetSyncTableIncidentFileById(_incidentFile.IncidentFileId);

            if (incidentFile == null)
            {
                // If the row is gone, editing is locked and an alert is shown. The continuation
                // pops back with the baseline once the alert closes. The method does not wait for
                // that and returns false at once.
                IsReadOnly = true;

                DisplayAlert(NotificationResources.ErrorTitle, NotificationResources.ErrorTheCurrentRecordNoLongerExists, "Ok")
                    .ContinueWith(async t =>
                    {
                        await PopToPreviousPageModelAsync(_incidentFileModelOriginal);
                    });
                
                return false;
            }

            _incidentFile = incidentFile;
            // Rebuilding the model from the stored row also resets the baseline, so HasChanges is
            // false right after a successful reload.
            IncidentFileModel = _incidentFileModelFactory.Create(_incidentFile);

            RefreshDigitalMediaList();
            RefreshIncidentFileNarrativeList();
            RefreshParticipants();

            return true;
        }

        public void RemoveTemporaryRecord()
        {
            // Only temporary records are discarded. A saved record is left as it is when the user
            // closes without saving.
            if (!_incidentFile.IsTemporary)
            {
                return;
            }

            // The record is marked inactive and updated, not deleted from the table.
            _incidentFile.IsInactive = true;

            var dataSyncTable = _incidentFileData.GetSyncTable<global::iTrak.Mobile.DTO.IncidentFile.IncidentFile>();
            dataSyncTable.UpdateAsync(_incidentFile);
        }

        /// <summary>
        /// Worked cases: a file with a number while AllowMobileAppToEditRecords is off is read-only
        /// whatever the user's rights. Otherwise, save rights (with ClosedDate passed to the check)
        /// make it editable, and read rights alone make it read-only. With neither right the method
        /// falls back to false.
        /// </summary>
        private bool GetIsReadOnly()
        {
            var hasFileNumber = !string.IsNullOrEmpty(IncidentFileModel.IncidentFileNumber);
            var editingIsAllowed = _globalSettingsData.GetGlobalSettings().AllowMobileAppToEditRecords;
            if (hasFileNumber && !editingIsAllowed)
            {
                return true;
            }

            var isReadWrite = CheckIfUserCanSave(IncidentFileModel.CreatedBy,
                IncidentFileModel.PropertyGUID,
                IncidentFileModel.DepartmentGUID.Value,
                ITrakModuleType.IncidentFile, IncidentFileModel.ClosedDate.HasValue);
            if (isReadWrite)
            {
                return false;
            }

            var isReadOnly = CheckIfUserCanRead(IncidentFileModel.CreatedBy,
                IncidentFileModel.PropertyGUID,
                IncidentFileModel.DepartmentGUID.Value,
                ITrakModuleType.IncidentFile);
            if (isReadOnly)
            {
                return true;
            }

            return false;
        }

        private void SetupTabPageList()
        {
            var tabPageList = new List<Page>();

            // Each tab reuses an existing page of the same type from the current TabPageList when
            // there is one. So a rebuild keeps the same page instances, and only missing ones are
            // resolved with this model as their parent.
            var dailyLogPage = TabPageList?.FirstOrDefault(x => x is DailyLogInfoPage) ??
                                    ResolvePageModel<DailyLogInfoPageModel>(null, this);
            if (dailyLogPage != null)
            {
                tabPageList.Add(dailyLogPage);
            }

            var incidentFilePage = TabPageList?.FirstOrDefault(x => x is IncidentFileDetailPage) ??
                                      ResolvePageModel<IncidentFileDetailPageModel>(null, this);
            if (incidentFilePage != null)
            {
                tabPageList.Add(incidentFilePage);

                // Assumes the detail page's BindingContext is an IncidentFileDetailPageModel. The
                // cast throws if it is anything else.
                var detailPageModel = (IncidentFileDetailPageModel)incidentFilePage.BindingContext;

                // This command is set only when the detail tab exists, so it stays null otherwise.
                ReloadIncidentFileSpecificDropdownsCommand = new Command(() =>
                {
                    detailPageModel.ReloadDropdowns();
                });
            }

            var narrativeListPage = TabPageList?.FirstOrDefault(x => x is IncidentFileNarrativeListPage) ??
                                        ResolvePageModel<IncidentFileNarrativeListPageModel>(null, this);
            if (narrativeListPage != null)
            {
                tabPageList.Add(narrativeListPage);
            }

            var digitalMediaListPage = TabPageList?.FirstOrDefault(x => x is IncidentFileDigitalMediaListPage) ??
                                           ResolvePageModel<IncidentFileDigitalMediaListPageModel>(null, this);
            if (digitalMediaListPage != null)
            {
                tabPageList.Add(digitalMediaListPage);
            }

            var personListPage = TabPageList?.FirstOrDefault(x => x is IncidentFileParticipantListPage) ??
                                     ResolvePageModel<IncidentFileParticipantListPageModel>(null, this);

            if (personListPage != null)
            {
                tabPageList.Add(personListPage);
            }

            // Tab order is daily log info, detail, narratives, digital media, participants. A page
            // that fails to resolve is simply left out.
            TabPageList = tabPageList;
        }

        private void SetupToolbarItems()
        {
            var toolbarItemList = new List<ToolbarItem>
            {
                new ToolbarItem
                {
                    Text = "Close",
                    Command = CloseCommand
                }
            };

            // Built once in Init. Close is always offered, and Save only when the file is
            // editable.
            if (!IsReadOnly)
            {
                toolbarItemList.Add(new ToolbarItem
                {
                    Text = "Save",
                    Command = SaveCommand
                });
            }

            ToolBarItemList = toolbarItemList;
        }

        private async Task ExecuteCloseCommand()
        {
            // The default choice means a read-only file, or one with no changes, closes at once
            // without a prompt, discarding nothing but a temporary record.
            var selection = "Close Without Saving";

            if (!IsReadOnly)
            {
                var directCreation = CheckIfUserCanCreate(IncidentFileModel.PropertyGUID,
                    IncidentFileModel.DepartmentGUID.Value,
                    ITrakModuleType.IncidentFile);

                // "Save & Add New" is offered only if the user may create incident files for this
                // property and department and AllowDirectIncidentCreation is on.
                string[] otherButtons = directCreation &&
                                        _globalSettingsData.GetGlobalSettings().AllowDirectIncidentCreation 
                                        ? new[] { "Save & Close", "Save & Add New", "Close Without Saving" } 
                                        : new[] { "Save & Close", "Close Without Saving" };

                if (HasChanges())
                {
                    // Tapping Cancel, or dismissing the sheet, returns a value that matches none
                    // of the branches below, so the page stays open.
                    selection = await DisplayActionSheet("Close", "Cancel", null, otherButtons);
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
                    Analytics.TrackEvent("Incident File Save & Close Tapped");

                    var isSuccess = await ExecuteSaveCommand(isTemporary: false);
                    if (isSuccess)
                    {
                        // The page is left only when the save and sync both succeeded; otherwise
                        // the user stays on it with their edits.
                        PopPageModel(_incidentFile);
                    }
                }
                else if (selection == "Save & Add New")
                {
                    Analytics.TrackEvent("Incident File Save & Add New Tapped");

                    // Decides where the next file comes from. Opened from a daily log's incident
                    // list, the new file is built from that daily log; from anywhere else it is
                    // built from the current property alone.
                    var directCreation = PreviousPageModel.GetType() != typeof(DailyLog.DailyLogIncidentFileListPageModel);
                    
                    var isSuccess = await ExecuteSaveCommand(isTemporary: false);
                    if (isSuccess)
                    {
                        await AddNewIncidentFile(directCreation);
                    }
                }
                else if (selection == "Close Without Saving")
                {
                    Analytics.TrackEvent("Incident File Close Without Saving Tapped");

                    // Restoring the baseline also re-clones it through the setter before the page
                    // is popped.
                    IncidentFileModel = _incidentFileModelOriginal;
                    RemoveTemporaryRecord();
                    PopPageModel(_incidentFileModelOriginal);
                }
            }
            catch (Exception)
            {
                DismissLoading();
                ErrorToastNotification(NotificationResources.ErrorFailedToSave, 3);
            }
        }

        private async Task AddNewIncidentFile(bool directCreation)
        {
            // Direct creation builds a minimal property from the current model's id and display
            // text. Otherwise the new file comes from the linked daily log, along with the media
            // copy choice taken from the global CopyDailyLogMediaOption setting.
            var incidentFile = directCreation
                ? _incidentFileData.NewIncidentFile(new global::iTrak.Mobile.DTO.Property()
                {
                    Id = IncidentFileModel.PropertyGUID,
                    Name = IncidentFileModel.Property.AutoCompleteObjectText
                })
                : _incidentFileData.NewIncidentFile((_dailyLogData.GetSyncTableDailyLogById(IncidentFileModel.DailyLogId) as global::iTrak.Mobile.DTO.DailyLog.DailyLog), await GetCopyMediaOption(_dailyLogData, _globalSettingsData.GetGlobalSettings().CopyDailyLogMediaOption, IncidentFileModel.DailyLogId.ToString()));

            _incidentFile = incidentFile;

            // Replacing the model resets the baseline, so the new file starts unchanged, apart
            // from being temporary if the factory made it so.
            IncidentFileModel = _incidentFileModelFactory.Create(_incidentFile);

            RefreshDigitalMediaList();
            RefreshIncidentFileNarrativeList();
            RefreshParticipants();

            // If the new file is flagged to copy media, this saves it and copies the daily log's
            // media right away.
            await ProcessIncidentFileDigitalMedia();
        }

        private void RefreshDto()
        {
            // Creates a blank record if none was supplied, so the copy below always has a target.
            if (_incidentFile == null)
            {
                _incidentFile = new global::iTrak.Mobile.DTO.IncidentFile.IncidentFile();
            }

            _incidentFile.DailyLogNumber = IncidentFileModel.DailyLogNumber;
            _incidentFile.DailyLogId = IncidentFileModel.DailyLogId;
            _incidentFile.PropertyGUID = IncidentFileModel.PropertyGUID;
            _incidentFile.DepartmentGUID = IncidentFileModel.DepartmentGUID;
            _incidentFile.Synopsis = IncidentFileModel.Synopsis;
            _incidentFile.IncidentFileId = IncidentFileModel.IncidentFileId;

            _incidentFile.Number = IncidentFileModel.IncidentFileNumber;
            _incidentFile.ReportedDate = IncidentFileModel.ReportedDate;
            _incidentFile.OccurredTillDate = IncidentFileModel.IncidentFileOccurredTillDate;
            _incidentFile.Checklist = IncidentFileModel.Checklist;
            _incidentFile.Custom3 = IncidentFileModel.Custom3;
            _incidentFile.Reference = IncidentFileModel.DailyLogReference;
            // RecordDate and CreatedDate both take the model's CreatedDate, and Recorder takes
            // CreatedBy.
            _incidentFile.RecordDate = IncidentFileModel.CreatedDate;
            _incidentFile.CreatedBy = IncidentFileModel.CreatedBy;
            _incidentFile.CreatedDate = IncidentFileModel.CreatedDate;
            _incidentFile.Recorder = IncidentFileModel.CreatedBy;
            _incidentFile.OccurredDate = IncidentFileModel.IncidentFileOccurredDate;

            _incidentFile.Status = IncidentFileModel.IncidentFileStatus;

            // Property is overwritten only when an item is selected; with none selected the record
            // keeps its earlier property text.
            if (!string.IsNullOrWhiteSpace(IncidentFileModel.Property.AutoCompleteObjectStringId))
            {
                _incidentFile.Property = IncidentFileModel.Property.AutoCompleteObjectText;
            }

            // The fields below are cleared to an empty string when no item is selected, unlike
            // Property above.
            _incidentFile.Location = !string.IsNullOrWhiteSpace(IncidentFileModel.Location.AutoCompleteObjectStringId) ? IncidentFileModel.Location.AutoCompleteObjectText : string.Empty;
            _incidentFile.SubLocation = !string.IsNullOrWhiteSpace(IncidentFileModel.SubLocation.AutoCompleteObjectStringId) ? IncidentFileModel.SubLocation.AutoCompleteObjectText : string.Empty;
            _incidentFile.IncidentType = !string.IsNullOrWhiteSpace(IncidentFileModel.IncidentType.AutoCompleteObjectStringId) ? IncidentFileModel.IncidentType.AutoCompleteObjectText : string.Empty;
            _incidentFile.Specific = !string.IsNullOrWhiteSpace(IncidentFileModel.Specific.AutoCompleteObjectStringId) ? IncidentFileModel.Specific.AutoCompleteObjectText : string.Empty;
            _incidentFile.Category = !string.IsNullOrWhiteSpace(IncidentFileModel.Category.AutoCompleteObjectStringId) ? IncidentFileModel.Category.AutoCompleteObjectText : string.Empty;
            _incidentFile.Custom4 = !string.IsNullOrWhiteSpace(IncidentFileModel.Custom4.AutoCompleteObjectStringId) ? IncidentFileModel.Custom4.AutoCompleteObjectText : string.Empty;

        }

        private string ValidateFields(bool isTemporary)
        {
            //If it isn't temporary we need to ensure that it has the required fields for an incident file
            if (isTemporary)
            {
                return null;
            }

            var isSuccessful = true;
            var stringBuilder = new StringBuilder();
            // Worked case: occurred 10:00 and reported 09:30 produces the heading plus the date
            // line, and the save is refused with that alert. A valid record returns null and the
            // heading is discarded.
            stringBuilder.AppendLine("The following are required:");

            if (IncidentFileModel.ReportedDate < IncidentFileModel.IncidentFileOccurredDate)
            {
                stringBuilder.AppendLine(string.Format("Reported Date must not be before Occured Date."));
                isSuccessful = false;
            }

            return !isSuccessful ? stringBuilder.ToString() : null;
        }

        private async Task UpdateDailyLogSharedProperties()
        {
            // A missing daily log, or one that is not a DailyLog, means nothing is updated.
            var dailyLog = _dailyLogData.GetSyncTableDailyLogById(_incidentFile.DailyLogId) as global::iTrak.Mobile.DTO.DailyLog.DailyLog;

            if (dailyLog == null)
            {
                return;
            }

            // Unlike RefreshDto, the daily log's property is cleared when no property is selected.
            var property = string.Empty;
            if (!string.IsNullOrWhiteSpace(IncidentFileModel.Property.AutoCompleteObjectStringId))
            {
                property = IncidentFileModel.Property.AutoCompleteObjectText;
            }

            dailyLog.Property = property;
            dailyLog.PropertyGUID = IncidentFileModel.PropertyGUID;

            var location = string.Empty;
            if (!string.IsNullOrWhiteSpace(IncidentFileModel.Location.AutoCompleteObjectStringId))
            {
                location = IncidentFileModel.Location.AutoCompleteObjectText;
            }

            dailyLog.Location = location;

            var subLocation = string.Empty;
            if (!string.IsNullOrWhiteSpace(IncidentFileModel.SubLocation.AutoCompleteObjectStringId))
            {
                subLocation = IncidentFileModel.SubLocation.AutoCompleteObjectText;
            }

            dailyLog.SubLocation = subLocation;

            dailyLog.Reference = IncidentFileModel.DailyLogReference;
            dailyLog.Synopsis = IncidentFileModel.Synopsis;

            var dailyLogTable = _dailyLogData.GetSyncTable<global::iTrak.Mobile.DTO.DailyLog.DailyLog>();
            await dailyLogTable.UpdateAsync(dailyLog);
        }

        private async Task ProcessIncidentFileDigitalMedia()
        {
            if (!_incidentFile.CopyMedia)
            {
                return;
            }

            // The record is saved before any media rows are added. force saves it even without
            // edits. The default isTemporary keeps it temporary and skips validation. If the save
            // fails, nothing is copied.
            var isSuccessful = await ExecuteSaveCommand(displayFeedbackToast: false, force: true);

            if (!isSuccessful)
            {
                return;
            }

            DisplayLoading(LabelResources.Saving);

            try
            {
                var incidentFileDigitalMediaTable = _incidentFileData.GetSyncTable<global::iTrak.Mobile.DTO.IncidentFile.IncidentFileDigitalMedia>();
                var dailyLogDigitalMediaList = _dailyLogData.GetDailyLogDigitalMedia(new[] { _incidentFile.DailyLogId.ToString() });

                foreach (var dailyLogDigitalMedia in dailyLogDigitalMediaList)
                {
                    try
                    {
                        // Each media item is tied to this file by its id as a string. A failing
                        // item is logged and reported, and the loop goes on with the rest.
                        var incidentFileDigitalMedia = GetIncidentFileDigitalMedia(dailyLogDigitalMedia, _incidentFile.IncidentFileId.ToString());

                        await incidentFileDigitalMediaTable.InsertAsync(incidentFileDigitalMedia);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(new Exception("Error saving Digital Media", ex));
                        ErrorToastNotification("Error saving Digital Media", 3);
                    }
                }

                RefreshDigitalMediaList();
            }
            finally
            {
                // The loading indicator is dismissed even if fetching the daily log media throws,
                // though that exception still propagates.
                DismissLoading();
            }
        }

        private global::iTrak.Mobile.DTO.IncidentFile.IncidentFileDigitalMedia GetIncidentFileDigitalMedia(global::iTrak.Mobile.DTO.DailyLog.DailyLogDigitalMedia dailyLogDigitalMedia, string incidentFileId)
        {
            var incidentFileDigitalMedia = new global::iTrak.Mobile.DTO.IncidentFile.IncidentFileDigitalMedia
            {
                ParentId = incidentFileId,
                ContentType = dailyLogDigitalMedia.ContentType,
                Extension = dailyLogDigitalMedia.Extension,
                Data = dailyLogDigitalMedia.Data,
                Size = dailyLogDigitalMedia.Size,
                FormerFilename = dailyLogDigitalMedia.FormerFilename,
                Title = dailyLogDigitalMedia.Title,
                Version = dailyLogDigitalMedia.Version
            };

            // A source item without inline Data keeps its content out of the copy; the source's
            // ReferenceId is stored in CopyFromReferenceId instead.
            if (string.IsNullOrEmpty(dailyLogDigitalMedia.Data))
            {
                incidentFileDigitalMedia.CopyFromReferenceId = dailyLogDigitalMedia.ReferenceId;
            }

            return incidentFileDigitalMedia;
        }
    }
}
