/*
 * Runs a tabbed editor for one daily event. Init wraps the event in an editable model and keeps a
 * clone of it to detect changes, decides whether the page is read-only, builds the toolbar, and
 * then starts building the tab pages without waiting for them. Save runs in this order: a
 * permission check, a check of required fields against cached field configs, conversion of the
 * model back into a DTO, writes of the event and its backup officers to offline sync tables, an
 * update or delete of the pass-down log, and then a sync that reloads the event by reference id.
 * Close offers save choices only when the page is editable and has changes. Init must run before
 * either command, since both read DailyEvent and DailyEventGroupId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DailyEvent;
using Xamarin.Forms;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;

    /// <summary>
    /// Child tab pages are resolved with this instance as their argument, so they share this page
    /// model's state.
    /// </summary>
    public class DailyEventTabbedPageModel : TalroNorBasePageModel
    {
        private readonly IDailyEventModelFactory _dailyEventModelFactory;
        private readonly IDailyEventData _dailyEventData;
        private readonly BackupOfficerData _backupOfficerData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly IFieldDefFieldData _fieldDefData;
        private readonly ICacheManager _cacheManager;
        private readonly IPassDownLogData _passDownLogData;
        /// <summary>
        /// Starts as an empty list so bindings see a non-null value before SetupToolbarItems
        /// replaces it.
        /// </summary>
        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();
        private IList<Page> _pageList;
        /// <summary>
        /// RefreshDigitalMediaList fills this collection in place with ReplaceRange rather than
        /// assigning a new one.
        /// </summary>
        private ObservableRangeCollection<DigitalMediaBase> _digitalMediaList = new ObservableRangeCollection<DigitalMediaBase>();
        private DailyEventModel _dailyEventModel;
        /// <summary>
        /// Baseline for HasChanges. The DailyEventModel setter refreshes it with a clone on every
        /// assignment.
        /// </summary>
        private DailyEventModel _dailyEventModelOriginal;
        private bool _isReadOnly;

        /// <summary>
        /// Last loaded or saved DTO. ConvertToDto copies its identity fields, such as id, reference
        /// id and version, and takes the edited fields from DailyEventModel.
        /// </summary>
        public DailyEvent DailyEvent { get; set; }

        public IList<Page> PageList
        {
            get => _pageList;
            set
            {
                // For a List<T> this is reference equality, so only assigning a different list
                // instance raises the change.
                if (!Equals(_pageList, value))
                {
                    _pageList = value;
                    RaisePropertyChanged(nameof(PageList));
                }
            }
        }

        public DailyEventModel DailyEventModel
        {
            get => _dailyEventModel;
            // Unlike the other setters, this one has no equality guard. Every assignment,
            // including reloads after a save, resets the change baseline and notifies.
            set
            {
                _dailyEventModel = value;
                // Assigning null leaves the baseline null as well.
                _dailyEventModelOriginal = value?.Clone();
                RaisePropertyChanged(nameof(DailyEventModel));
            }
        }

        public bool HasCaseReportIntegrationSupport { get; private set; }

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

        public ObservableRangeCollection<DigitalMediaBase> DigitalMediaList
        {
            get => _digitalMediaList;
            set
            {
                if (!ReferenceEquals(_digitalMediaList, value))
                {
                    _digitalMediaList = value;
                    RaisePropertyChanged(nameof(DigitalMediaList));
                }
            }
        }

        /// <summary>
        /// True when offline mode is switched on or when there is no connection.
        /// </summary>
        public bool IsOffline => OfflineManager.IsOfflineMode || !OfflineManager.IsConnected;

        /// <summary>
        /// Set once in Init. It scopes every field config and permission lookup below.
        /// </summary>
        public int DailyEventGroupId { get; set; }
        /// <summary>
        /// This config and NoteMobileFieldConfig are set while the tabs are built.
        /// VerifyRequiredFields reads both of them later.
        /// </summary>
        public MobileFieldConfig BackupOfficersMobileFieldConfig { get; set; }
        public MobileFieldConfig NoteMobileFieldConfig { get; set; }
        public string BackupOfficerTabName { get; set; }
        public string NoteTabName { get; set; }

        public ICommand SaveCommand { get; private set; }

        public DailyEventTabbedPageModel(
            IDailyEventData dailyEventData,
            BackupOfficerData backupOfficerData,
            IUserPermissionData userPermissionData,
            IFieldDefFieldData fieldDefData,
            ICacheManager cacheManager,
            IDailyEventModelFactory dailyEventModelFactory,
            IPassDownLogData passDownLogData)
        {
            _dailyEventData = dailyEventData;
            _backupOfficerData = backupOfficerData;
            _userPermissionData = userPermissionData;
            _fieldDefData = fieldDefData;
            _cacheManager = cacheManager;
            _dailyEventModelFactory = dailyEventModelFactory;
            _passDownLogData = passDownLogData;

            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
        }

        /// <summary>
        /// GroupId must have a value, because reading .Value on an empty nullable throws.
        /// </summary>
        public void Init(DailyEvent dailyEvent)
        {
            Analytics.TrackEvent("New Offline Sync Daily Event");
            Analytics.TrackEvent("Daily Event Opened");

            DailyEvent = dailyEvent;
            DailyEventGroupId = dailyEvent.GroupId.Value;
            DailyEventModel = _dailyEventModelFactory.Create(dailyEvent);
            // Must follow the DailyEvent and DailyEventGroupId assignments, because SetIsReadOnly
            // reads both.
            IsReadOnly = SetIsReadOnly();

            if (IsReadOnly)
            {
                Analytics.TrackEvent("Daily Event in Read Only Mode");
            }

            // Runs after IsReadOnly is set, because the Save button is added only when the page is
            // editable.
            SetupToolbarItems();
            // SetFieldDefAndTabs is async void and is not awaited. Execution continues to
            // ResetLocations while PageList may still be unset, and ResetLocations does nothing
            // until a detail page is at index 0.
            SetFieldDefAndTabs();
            ResetLocations();
        }

        /// <summary>
        /// Tab order is detail first, then backup officers and note when their configs are visible,
        /// then digital media when supported. An exception anywhere is logged and leaves PageList
        /// unchanged.
        /// </summary>
        private async void SetFieldDefAndTabs()
        {
            try
            {
                // Must complete before SetDigitalMediaTab runs, because that method reads the
                // flag.
                HasCaseReportIntegrationSupport = await _dailyEventData.HasDigitalMediaAndCaseReportIntegrationSupportAsync();
                var pageList = new List<Page>();
                // Index 0 must hold the detail page, because ResetLocations looks for it there.
                pageList.Add(ResolvePageModel<DailyEventDetailPageModel>(null, this));

                SetBackupOfficersFieldsAndTabs(pageList);
                SetNoteFieldDef(pageList);
                SetDigitalMediaTab(pageList);

                PageList = pageList;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Example of the tab title: a config name of "Backup Officers", in any letter case, gives
        /// "Backup". On a phone, "Assisting Personnel" (19 characters, over 12) gives
        /// "Assisting...". A 12-character name is kept whole.
        /// </summary>
        private void SetBackupOfficersFieldsAndTabs(List<Page> pageList)
        {
            BackupOfficersMobileFieldConfig = _fieldDefData.GetMobileFieldConfigByIdFromCache("lblBackupOfficers",
                (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Backup");
            if (BackupOfficersMobileFieldConfig.IsVisible)
            {
                if (BackupOfficersMobileFieldConfig.Name.ToLower() == "backup officers")
                {
                    BackupOfficerTabName = "Backup";
                }
                else if (IsPhone() && BackupOfficersMobileFieldConfig.Name.Length > 12)
                {
                    BackupOfficerTabName = BackupOfficersMobileFieldConfig.Name.Substring(0, 9) + "...";
                }
                else
                {
                    BackupOfficerTabName = BackupOfficersMobileFieldConfig.Name;
                }
                pageList.Add(ResolvePageModel<BackupOfficerListPageModel>(null, this));
            }
        }

        /// <summary>
        /// The note tab and its title exist only when the field config marks the note as visible.
        /// </summary>
        private void SetNoteFieldDef(List<Page> pageList)
        {
            NoteMobileFieldConfig = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbNote",
                (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Note");
            if (NoteMobileFieldConfig.IsVisible)
            {
                NoteTabName = NoteMobileFieldConfig.Name;
                pageList.Add(ResolvePageModel<DailyEventNotePageModel>(null, this));
            }
        }

        private void SetDigitalMediaTab(List<Page> pageList)
        {
            if (HasCaseReportIntegrationSupport)
            {
                pageList.Add(ResolvePageModel<DailyEventDigitalMediaListPageModel>(null, this));
            }
        }

        /// <summary>
        /// The default action is to close without saving. Read-only pages, and pages without
        /// changes after the no-changes toast, therefore revert and close straight away. Any other
        /// result from the action sheet, such as the cancel choice, matches neither branch and
        /// leaves the page open.
        /// </summary>
        public async Task ExecuteCloseCommand()
        {
            var action = "Close Without Saving";

            if (!IsReadOnly)
            {
                if (HasChanges())
                {
                    action = await DisplayActionSheet("Close", "Cancel", null, "Save & Close", "Save & Add New",
                        "Close Without Saving");
                }
                else
                {
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
                }
            }

            if (action == "Save & Close" || action == "Save & Add New")
            {
                var saved = false;

                try
                {
                    saved = await ExecuteSaveCommand();
                }
                catch (Exception)
                {
                    // A loading overlay may still be showing from the save, so it is dismissed
                    // before the error toast.
                    DismissLoading();
                    ErrorToastNotification(NotificationResources.ErrorFailedToSave);
                    return;
                }

                // The save returns false on missing permission, failed validation or no changes,
                // and in those cases the page stays open.
                if (saved)
                {
                    if (action == "Save & Close")
                    {
                        Analytics.TrackEvent("Daily Event Save & Close Tapped");
                        PopPageModel(null);
                    }
                    else
                    {
                        Analytics.TrackEvent("Daily Event Save & Add New Tapped");
                        // Stays on the page with the same group but swaps in a blank event, which
                        // also resets the change baseline.
                        NewDailyEvent();
                    }
                }
            }
            else if (action == "Close Without Saving")
            {
                Analytics.TrackEvent("Daily Event Close Without Saving Tapped");
                // Restores the values from before editing. The setter clones this instance again
                // as the new baseline.
                DailyEventModel = _dailyEventModelOriginal;
                PopPageModel(null);
            }
        }

        /// <summary>
        /// Returns true only when changes were written and synced. Checks run in this order:
        /// permission, required fields, changes. displayFeedbackToast affects only the no-changes
        /// toast here, because Sync is always asked to show its own toast.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand(bool displayFeedbackToast = true)
        {
            Analytics.TrackEvent("Daily Event Save Tapped");

            if (!UserCanSave())
            {
                ErrorToastNotification(NotificationResources.ErrorNoPermissionsToSave);
                return false;
            }

            var errorMessage = VerifyRequiredFields();

            if(!string.IsNullOrEmpty(errorMessage))
            {
                await AlertNotificationAsync(NotificationResources.WarningTitle, errorMessage);
                return false;
            }

            if (HasChanges())
            {
                DisplayLoading(Resources.LabelResources.Saving);

                await UpdateInsertDailyEvent();

                // After the sync, RefreshChanges reassigns DailyEventModel, so HasChanges compares
                // against the saved state.
                await Sync(true);

                DismissLoading();

                return true;
            }

            if (displayFeedbackToast)
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
            }

            return false;
        }

        /// <summary>
        /// Uses DailyEventModel's Equals against the clone from the last assignment. Returning true
        /// from RetrySaveToServer forces a save even when nothing was edited.
        /// </summary>
        public bool HasChanges()
        {
            return !Equals(DailyEventModel, _dailyEventModelOriginal) || RetrySaveToServer();
        }

        private void NewDailyEvent()
        {
            DailyEvent = _dailyEventData.NewDailyEvent(CurrentUserId, DailyEventGroupId);
            DailyEventModel = _dailyEventModelFactory.Create(DailyEvent);
            ResetLocations();
        }

        /// <summary>
        /// When no role permission is found, saving is allowed. Otherwise the user must be a
        /// creator or a writer.
        /// </summary>
        public bool UserCanSave()
        {
            var userPermissions = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.DailyEvent, DailyEventGroupId);
            return userPermissions == null || userPermissions.IsCreator || userPermissions.IsWriter;
        }

        /// <summary>
        /// Returns null when every rule passes. Otherwise it returns the header line followed by
        /// one line per failed field, using the label from the field config. Each &amp;= step still
        /// calls its validator after an earlier failure, so every failing field is listed.
        /// </summary>
        private string VerifyRequiredFields()
        {
            var returnValue = true;
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("The following are required:");

            // ConvertToDto reads DailyEventType.AutoCompleteObjectId without a null check, and
            // relies on this rule having rejected a missing type.
            if (DailyEventModel.DailyEventType == null ||
                DailyEventModel.DailyEventType.AutoCompleteObjectId <= 0)
            {
                var dailyEventType = _fieldDefData.GetMobileFieldConfigByIdFromCache("activitytype", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Daily Event Type");
                stringBuilder.AppendLine(dailyEventType.Name);
                returnValue = false;
            }

            if (DailyEventModel.LocationId <= 0)
            {
                var eventLocation = _fieldDefData.GetMobileFieldConfigByIdFromCache("Location1", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Location");
                stringBuilder.AppendLine(eventLocation.Name);
                returnValue = false;
            }

            // The officer count comes from the SQLite officer cache, not from
            // DailyEventModel.BackupOfficerList.
            if (_fieldDefData.CanValidateField(BackupOfficersMobileFieldConfig) && _backupOfficerData.GetOfficersCacheSQLite().Count < 1)
            {
                stringBuilder.AppendLine(BackupOfficersMobileFieldConfig.Name);
                returnValue = false;
            }

            // The cutoff is today at 23:59:59, so a pass-down expiry must fall on tomorrow or
            // later. An expiry late today still fails.
            if (DailyEventModel.IncludeInPassDown &&
                (DailyEventModel?.PassDownExpireDate <= DateTime.Today.AddDays(1).AddSeconds(-1)))
            {
                stringBuilder.AppendLine("Expiration date must be greater than today");
                returnValue = false;
            }

            returnValue &= ValidateText(stringBuilder, NoteMobileFieldConfig, DailyEventModel.Note);

            var secondaryLocationConfig = _fieldDefData.GetMobileFieldConfigByIdFromCache("Location1Secondary", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Secondary Location");
            // The id goes through ToNullable(-1), the same conversion ConvertToDto applies before
            // saving.
            returnValue &= ValidateId(stringBuilder, secondaryLocationConfig, DailyEventModel.SecondaryLocationId.ToNullable(-1));

            // The individual address parts are checked only when the address is entered as
            // separate fields.
            if(DailyEventModel.IsMultipleFieldAddress)
            {
                var streetName = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbStreetName", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Street Name");
                var streetNumber = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbStreetNumber", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Street Number");
                var direction = _fieldDefData.GetMobileFieldConfigByIdFromCache("addressstreetdirection", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Direction");
                var street = _fieldDefData.GetMobileFieldConfigByIdFromCache("addressStreetType", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Street Type");
                var apt = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbAptSuite", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Apt Number");
                var city = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbCity", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "City");
                var state = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbState", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "State");
                var zip = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbZip", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Zip");
                var country = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbCountry", (int)FieldDefPageEnum.Page.DailyEventSingle, DailyEventGroupId, "Country");

                returnValue &= ValidateText(stringBuilder, streetName, DailyEventModel.LocationAddressModel.StreetName);
                returnValue &= ValidateText(stringBuilder, streetNumber, DailyEventModel.LocationAddressModel.StreetNumber);
                returnValue &= ValidateAutoCompleteObject(stringBuilder, direction, DailyEventModel.LocationAddressModel.StreetDirection);
                returnValue &= ValidateAutoCompleteObject(stringBuilder, street, DailyEventModel.LocationAddressModel.StreetType);
                returnValue &= ValidateText(stringBuilder, apt, DailyEventModel.LocationAddressModel.Apartment);
                returnValue &= ValidateText(stringBuilder, city, DailyEventModel.LocationAddressModel.City);
                returnValue &= ValidateText(stringBuilder, state, DailyEventModel.LocationAddressModel.State);
                returnValue &= ValidateText(stringBuilder, zip, DailyEventModel.LocationAddressModel.Zip);
                returnValue &= ValidateText(stringBuilder, country, DailyEventModel.LocationAddressModel.Country);
            }

            return !returnValue ? stringBuilder.ToString() : null;
        }

        /// <summary>
        /// Merges backup officers. All existing rows are first marked inactive. Each model officer
        /// whose Id matches an existing BackupOfficerId reuses that row: it is removed from the old
        /// list, reactivated and updated. Unmatched officers become new rows with a default id. The
        /// old rows left over are appended still inactive. Example: existing rows 5 and 7 with
        /// model officers 5 and one new officer give [5 active, new, 7 inactive].
        /// </summary>
        private DailyEvent ConvertToDto()
        {
            DailyEvent.BackupOfficers?.ForEach(p => p.IsInactive = true);
            var dailyEvent = new DailyEvent
            {
                DailyEventId = DailyEvent.DailyEventId,
                ReferenceId = DailyEvent.ReferenceId,
                IsInactive = DailyEvent.IsInactive,
                UpdatedAt = DailyEvent.UpdatedAt,
                Version = DailyEvent.Version,
                GroupId = DailyEventModel.GroupId,
                Recorder = DailyEvent.Recorder,
                RecordDate = DailyEvent.RecordDate,
                UserId = DailyEvent.UserId,
                ActivityTypeId = DailyEventModel.DailyEventType.AutoCompleteObjectId,
                EventStart = DailyEventModel.StartDateTime,
                EventEnd = DailyEventModel.EndDateTime,
                LocationId = DailyEventModel.LocationId.ToNullable(-1),
                SecondaryLocationId = DailyEventModel.SecondaryLocationId.ToNullable(-1),
                Note = DailyEventModel.Note,
                PassDownExpireDate = DailyEventModel.IncludeInPassDown ? DailyEventModel.PassDownExpireDate : (DateTime?)null,
                IncludeInPassDown = DailyEventModel.IncludeInPassDown,
                ReportId = DailyEventModel.ReportId,
                BackupOfficers = DailyEventModel.BackupOfficerList?.Select(p =>
                        {
                            var save = DailyEvent.BackupOfficers?.FirstOrDefault(x => x.BackupOfficerId == p.Id);
                            if (save == null)
                            {
                                return new BackupOfficer
                                {
                                    OfficerId = p.OfficerId,
                                    EventStart = p.StartDate,
                                    EventEnd = p.EndDate,
                                    RecordDate = DateTime.Now
                                };
                            }

                            DailyEvent.BackupOfficers.Remove(save);
                            save.IsInactive = false;
                            save.OfficerId = p.OfficerId;
                            save.EventStart = p.StartDate;
                            save.EventEnd = p.EndDate;
                            return save;
                        })
                    .Concat(
                        DailyEvent.BackupOfficers ?? Enumerable.Empty<BackupOfficer>())
                    .ToList()
            };

            // Without an address model, the DTO's address fields keep their default values.
            if (DailyEventModel.LocationAddressModel != null)
            {
                dailyEvent.StreetNumber = DailyEventModel.LocationAddressModel.StreetNumber;
                dailyEvent.DirectionId = DailyEventModel.LocationAddressModel.StreetDirection?.AutoCompleteObjectId;
                dailyEvent.Street = DailyEventModel.LocationAddressModel.StreetName;
                dailyEvent.StreetTypeId = DailyEventModel.LocationAddressModel.StreetType?.AutoCompleteObjectId;
                dailyEvent.Apartment = DailyEventModel.LocationAddressModel.Apartment;
                dailyEvent.City = DailyEventModel.LocationAddressModel.City;
                dailyEvent.State = DailyEventModel.LocationAddressModel.State;
                dailyEvent.Zip = DailyEventModel.LocationAddressModel.Zip;
                dailyEvent.Country = DailyEventModel.LocationAddressModel.Country;
            }

            return dailyEvent;
        }

        /// <summary>
        /// Returns false, meaning editable, whenever CheckIfUserCanSave returns true. Otherwise the
        /// page is read-only when the role permission marks the user as a reader or when the
        /// current user owns the event.
        /// </summary>
        private bool SetIsReadOnly()
        {
            var readOnly = CheckIfUserCanSave(CurrentUser, DailyEvent.UserId, DailyEventGroupId, ZenmerelModuleType.DailyEvent);
            if (!readOnly)
            {
                var userPermissions = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.DailyEvent, DailyEventGroupId);
                return userPermissions?.IsReader == true || CurrentUserId == DailyEvent.UserId;
            }
            return false;
        }

        /// <summary>
        /// Close is always present. Save is added only when the page is editable.
        /// </summary>
        private void SetupToolbarItems()
        {
            var toolbarItems = new List<ToolbarItem>();
            var closeToolbarItem = new ToolbarItem
            {
                Text = "Close",
                Command = CloseCommand
            };
            toolbarItems.Add(closeToolbarItem);

            if (!IsReadOnly)
            {
                var saveToolbarItem = new ToolbarItem
                {
                    Text = "Save",
                    Command = SaveCommand
                };
                toolbarItems.Add(saveToolbarItem);
            }

            ToolBarItemList = toolbarItems;
        }

        internal async Task UpdateInsertDailyEvent()
        {
            // ConvertToDto must run before the id test, because it replaces DailyEvent with the
            // rebuilt DTO. An id of 0 means the event has not been stored yet.
            var dailyEventTable = _cacheManager.GetOfflineSyncTable<DailyEvent>();
            DailyEvent = ConvertToDto();
            if (DailyEvent.DailyEventId == 0)
            {
                await dailyEventTable.InsertAsync(DailyEvent);
            }
            else
            {
                await dailyEventTable.UpdateAsync(DailyEvent);
            }

            // Events included in pass-down are marked as read for the current user. For events
            // that are not included, the pass-down log entry keyed by the event id string is
            // deleted.
            if (DailyEvent.IncludeInPassDown == true)
            {
                await UpdateInsertPassDownIsRead();
            }
            else
            {
                _passDownLogData.DeletePassDownLog(DailyEvent.DailyEventId.ToString());
            }

            // Runs last so that each officer is stamped with DailyEvent.DailyEventId after the
            // event write.
            await UpdateInsertBackupOfficers();
        }

        /// <summary>
        /// Server data is loaded only when offline mode is off. Without a connection that load may
        /// throw, and the failure goes to ProcessSyncException and suppresses the success toast.
        /// RefreshChanges and DismissLoading run in every case, so the locally stored record is
        /// shown again.
        /// </summary>
        public async Task Sync(bool displayFeedbackToast = true)
        {
            DisplayLoading(Resources.LabelResources.Syncing);
            var hasSyncError = false;

            try
            {
                if (!OfflineManager.IsOfflineMode)
                {
                    await _dailyEventData.LoadDailyEventAndData();
                }
            }
            catch (Exception ex)
            {
                hasSyncError = true;
                ProcessSyncException(ex);
            }

            if (displayFeedbackToast && !hasSyncError)
            {
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully);
            }


            RefreshChanges();

            DismissLoading();
        }

        /// <summary>
        /// Looks the event up by ReferenceId rather than DailyEventId. If nothing is found, the
        /// current DTO and model are kept, and only the locations are reset.
        /// </summary>
        public void RefreshChanges()
        {
            var dailyEvent = _dailyEventData.GetDailyEventByReferenceId(DailyEvent.ReferenceId);
            if(dailyEvent != null)
            {
                DailyEvent = dailyEvent;
                DailyEventModel = _dailyEventModelFactory.Create(DailyEvent);
            }
            ResetLocations();

        }

        /// <summary>
        /// Collects, as strings, the DailyEventId of rows in the sync table that match the model's
        /// Id, so the array may hold zero or more entries. The media is then fetched for those ids.
        /// </summary>
        public void RefreshDigitalMediaList()
        {

            var unsyncedDataQuery = _dailyEventData.GetSyncTable<DailyEvent>();

            var ids = unsyncedDataQuery.Where(x => x.DailyEventId == DailyEventModel.Id)
                                       .Select(x => x.DailyEventId.ToString()).ToArray();

            var mediaList = _dailyEventData.GetDailyEventDigitalMedia(ids);

            // ReplaceRange runs on the UI thread because the collection is bound to the view.
            RunOnUiThread(() => DigitalMediaList.ReplaceRange(mediaList));

        }

        /// <summary>
        /// Acts only when the first tab is bound to a DailyEventDetailPageModel. A missing location
        /// id is passed as -1. The second call, with true, sets the secondary location.
        /// </summary>
        private void ResetLocations()
        {
            if (PageList?.Count > 0 && PageList[0] != null && PageList[0].BindingContext is DailyEventDetailPageModel detailPageModel)
            {
                detailPageModel.SetLocationById(DailyEvent.LocationId ?? -1);
                detailPageModel.SetLocationById(DailyEvent.SecondaryLocationId ?? -1, true);
            }
        }

        private async Task UpdateInsertPassDownIsRead()
        {
            // The current offline mode flag is passed along with the event's id and reference id.
            await _passDownLogData.MarkAsRead(CurrentUserId, null, DailyEvent.DailyEventId, DailyEvent.ReferenceId, OfflineManager.IsOfflineMode);
        }

        /// <summary>
        /// Every officer in DailyEvent.BackupOfficers is written, including the inactive ones left
        /// over from ConvertToDto. An id of zero or less means insert, and any other id means
        /// update.
        /// </summary>
        private async Task UpdateInsertBackupOfficers()
        {
            var backupOfficerTable = _cacheManager.GetOfflineSyncTable<BackupOfficer>();

            foreach (var backupOfficer in DailyEvent.BackupOfficers)
            {
                backupOfficer.DailyEventId = DailyEvent.DailyEventId;
                if (backupOfficer.BackupOfficerId <= 0)
                {
                    await backupOfficerTable.InsertAsync(backupOfficer);
                }
                else
                {
                    await backupOfficerTable.UpdateAsync(backupOfficer);
                }
            }
        }
    }
}
