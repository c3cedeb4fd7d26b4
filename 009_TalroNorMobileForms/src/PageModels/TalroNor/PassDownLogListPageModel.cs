/*
 * Backs a list page of pass-down log entries. It reads the entries cached by IPassDownLogData,
 * keeps those matching the chosen group and read status, and sorts them by the chosen field and
 * direction. It then maps each entry through the factory into the bound PassDownLogModel
 * collection. Every filter, sort and picker method reads CurrentFilters, which Init creates
 * through SetDefaultFilters, so Init has to run before the list is loaded. A refresh pulls from
 * the server and then redraws from the cache. Tapping an entry opens its daily event or case
 * report after permission checks, then marks it read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.CaseReport;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using ReportType = TELRETIA.Common.Enums.ReportType;
using TELRETIA.Portable.DTO.DailyEvent;
using TELRETIA.Portable.DTO.PassDownLog;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories.TalroNor;
using TalroNor.Mobile.Forms.Models.TalroNor;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor
{
    public class PassDownLogListPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler
    {
        /// <summary>
        /// Non-null only while a tap is being handled; the SelectedPassDownLog setter uses it to
        /// ignore further taps until the deselect delay ends.
        /// </summary>
        private PassDownLogModel _selectedPassDownLog;
        private ObservableRangeCollection<PassDownLogModel> _passDownLogList = new ObservableRangeCollection<PassDownLogModel>();
        private DateTime? _lastUpdatedDate;
        private bool _isRefreshing;
        private bool _isNoRecordsFoundLabelVisible;
        private readonly IPassDownLogData _passDownLogData;
        private readonly IDailyEventData _dailyEventData;
        private readonly ICaseReportData _caseReportData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly IPassDownLogModelFactory _passDownLogFactory;
        /// <summary>
        /// Holds group id, sort label, direction and read-status filter; null until
        /// SetDefaultFilters runs, and the pickers, loading and sorting all dereference it.
        /// </summary>
        private PassDownLogFilters _currentFilters;
        private string _currentSortItem;
        private string _selectedIsReadStatus;
        private bool _isFilterVisible;
        private bool _isDescending;
        /// <summary>
        /// Button label that switches between "Filter" and "Reset" as the filter panel opens and
        /// closes.
        /// </summary>
        private string _filterAction = "Filter";
        private string _isDescendingText;
        private AutoCompleteObject _currentGroup;

        /// <summary>
        /// Set by Init when the user has pass-down log read permission on exactly one group.
        /// </summary>
        public bool IsSingleGroup { get; set; }
        public int SingleGroupId { get; set; }
        public int FieldDefPageId => IsSingleGroup ? (int)FieldDefPageEnum.Page.CaseReportMain : (int)FieldDefPageEnum.Page.ReportSearchMain;
        /// <summary>
        /// -1 when there are several groups, the same id the "ALL GROUPS" entry uses.
        /// </summary>
        public int FieldDefGroupId => IsSingleGroup ? SingleGroupId : -1;
        public string GroupFieldDefControlId => IsSingleGroup ? "ddGroup" : "ddGroupList";

        public PassDownLogFilters CurrentFilters
        {
            get => _currentFilters;
            set
            {
                if (_currentFilters == value) return;
                _currentFilters = value;
                RaisePropertyChanged("CurrentFilters");
            }
        }

        public bool IsFilterVisible
        {
            get => _isFilterVisible;
            set
            {
                if (_isFilterVisible == value) return;
                _isFilterVisible = value;
                RaisePropertyChanged("IsFilterVisible");
            }
        }

        public string FilterAction
        {
            get => _filterAction;
            set
            {
                if (_filterAction == value) return;
                _filterAction = value;
                RaisePropertyChanged("FilterAction");
            }
        }

        public string CurrentSortItem
        {
            get => _currentSortItem;
            set
            {
                _currentSortItem = value;
                RaisePropertyChanged("CurrentSortItem");
            }
        }

        public string SelectedIsReadStatus
        {
            get => _selectedIsReadStatus;
            set
            {
                _selectedIsReadStatus = value;
                RaisePropertyChanged("SelectedIsReadStatus");
            }
        }


        /// <summary>
        /// The getter lazily creates an "ALL GROUPS" placeholder with id -1, so a null here reads
        /// back as all groups and the group filter (id &gt; 0) is skipped.
        /// </summary>
        public AutoCompleteObject CurrentGroup
        {
            get => _currentGroup ?? (_currentGroup = new AutoCompleteObject("ALL GROUPS", -1, ""));
            private set
            {
                if (_currentGroup == value) return;
                _currentGroup = value;
                RaisePropertyChanged("CurrentGroup");
            }
        }

        public bool IsDescending
        {
            get => _isDescending;
            set
            {
                if (_isDescending == value) return;
                _isDescending = value;
                RaisePropertyChanged("IsDescending");
            }
        }

        public string IsDescendingText
        {
            get => _isDescendingText;
            set
            {
                if (_isDescendingText == value) return;
                _isDescendingText = value;
                RaisePropertyChanged("IsDescendingText");
            }
        }

        /// <summary>
        /// Cleared by RefreshPassDownLogList on each of its return paths, so the refresh indicator
        /// stops whether the pull succeeds, fails or is skipped.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        /// <summary>
        /// Acts as the tap handler: when nothing is in progress, it stores the item and starts
        /// opening it without awaiting. A second selection made meanwhile is ignored, and the
        /// change notification pushes the in-progress item back to the view.
        /// </summary>
        public PassDownLogModel SelectedPassDownLog
        {
            get => _selectedPassDownLog;
            set
            {
                if (_selectedPassDownLog == null)
                {
                    _selectedPassDownLog = value;
                    // The continuation runs after the open finishes (or fails), waits the tap
                    // delay, then clears the field so the row deselects and the next tap is
                    // accepted.
                    ExecuteSelectedPassDownLogCommand(_selectedPassDownLog)
                        .ContinueWith(async t =>
                        {
                            // clear for deselect
                            await Task.Delay(TapCommand.HardCodedDelay);
                            _selectedPassDownLog = null;
                            // The continuation may run off the UI thread, so the change
                            // notification is marshalled back to it.
                            RunOnUiThread(() => RaisePropertyChanged("SelectedPassDownLog"));
                        });
                }
                // Raised in both branches so the binding re-reads the field, including when a tap
                // in progress rejected the new value.
                RaisePropertyChanged("SelectedPassDownLog");
            }
        }


        public ObservableRangeCollection<PassDownLogModel> PassDownLogList
        {
            get => _passDownLogList;
            set
            {
                if (_passDownLogList == value) return;
                _passDownLogList = value;
                RaisePropertyChanged("PassDownLogList");
            }
        }

        /// <summary>
        /// Recomputed on each read; the LastUpdatedDate setter raises both names so the formatted
        /// text follows the raw value.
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
                RaisePropertyChanged("IsNoRecordsFoundLabelVisible");
            }
        }

        public ICommand RefreshPassDownLogListCommand { get; private set; }
        public ICommand GroupSelectedCommand { get; private set; }
        public ICommand ToggleFilterCommand { get; private set; }
        public ICommand IsDescendingCommand { get; private set; }
        public ICommand SortChangedCommand { get; private set; }
        public ICommand IsReadStatusSelectedCommand { get; private set; }


        public ObservableRangeCollection<AutoCompleteObject> GroupList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<string> IsReadStatusList { get; private set; } = new ObservableRangeCollection<string>();
        public ObservableRangeCollection<string> SortTextList { get; private set; } = new ObservableRangeCollection<string>();
        
        /// <summary>
        /// Stores the services and wires the commands; CloseCommand comes from the base page model
        /// and here handles both applying and dismissing the filter panel.
        /// </summary>
        public PassDownLogListPageModel(IPassDownLogData passDownLogData,
            IDailyEventData dailyEventData, ICaseReportData caseReportData,
            IPassDownLogModelFactory passDownLogFactory,
            IUserPermissionData userPermissionData)
        {
            _passDownLogData = passDownLogData;
            _dailyEventData = dailyEventData;
            _caseReportData = caseReportData;
            _passDownLogFactory = passDownLogFactory;
            _userPermissionData = userPermissionData;

            RefreshPassDownLogListCommand = new Command(async () => { await RefreshPassDownLogList(); });
            GroupSelectedCommand = GetTapCommand<AutoCompleteObject>(async e => await ExecuteGroupSelectedCommand(e));
            ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
            CloseCommand = GetTapCommand<string>(ExecuteCloseCommand);
            IsDescendingCommand = GetTapCommand(ExecuteIsDescendingCommand);
            SortChangedCommand = GetTapCommand(ExecuteSortChangedCommand);
            IsReadStatusSelectedCommand = GetTapCommand(ExecuteIsReadStatusSelectedCommand);
        }

        public async Task Init()
        {
            // The group count decides IsSingleGroup, which in turn selects the field definition
            // page, group id and control id exposed above.
            var permittedGroups = _userPermissionData.GetUserGroupsWithReadPermission(ZenmerelModuleType.PassDownLog);
            IsSingleGroup = permittedGroups.Count == 1;
            if (IsSingleGroup)
            {
                // With exactly one permitted group, its id becomes SingleGroupId; Id.Value throws
                // if that id is null.
                SingleGroupId = permittedGroups[0].Id.Value;
            }
            // Read only to check whether anything is cached; display happens later through
            // LoadPassDownLogListFromCache.
            var cachedList = _passDownLogData.GetPassDownLogListFromCache();
            // Creates CurrentFilters, which the picker initializers below write into. At first
            // call the picker lists are still empty, so the defaults come from the sort labels and
            // the pickers then set SortByText and IsReadStatus themselves.
            SetDefaultFilters();
            IsFilterVisible = false;
            InitGroupAutoComplete();
            InitSortPicker();
            InitIsReadStatusPicker();
            // Copies the filter state into the bound picker properties; GroupList is filled first
            // so the -1 group id finds the "ALL GROUPS" entry.
            LoadFilters();
            // Check if any data exists
            if (cachedList.Count <= 0)
            {
                if (ConnectivityManager.IsConnected)
                {
                    await RefreshPassDownLogList();

                    SetLastUpdatedDateTimeValue();
                }
            }
        }

        public void OnAppearing()
        {
            // Re-filters and re-sorts the cache each time the page appears, so changes made while
            // away show on return.
            LoadPassDownLogListFromCache();
        }

        public void OnDisappearing()
        {

        }

        /// <summary>
        /// Branches on report type. ReportId is a string parsed as an int for daily events and as a
        /// Guid for case reports; a bad value throws into the catch below. Whichever id was set is
        /// then passed to MarkAsRead, and both are null for any other type.
        /// </summary>
        public async Task ExecuteSelectedPassDownLogCommand(PassDownLogModel model)
        {
            if (model == null) return;
            await DisplayLoadingAsync();
            try
            {

            Guid? caseReportId = null;
            int? dailyEventId = null;

            if(model.Type == ReportType.DailyEvent)
            {
                // Parsed here for MarkAsRead; OpenDailyEventDetailPage parses the same id again
                // for its own lookup.
                dailyEventId = int.Parse(model.ReportId);
                var hasPemission = HasDailyEventReadPermission(model.GroupId);
                if (hasPemission) {
                    await OpenDailyEventDetailPage(model);
                }
                else {
                    await AlertNotificationAsync("Invalid Permission", "You do not have permission to view this report");
                }
            }
            if (model.Type == ReportType.CaseReport)
            {
                caseReportId = new Guid(model.ReportId);

                // Online, a fresh copy is pulled into the sync tables before reading; offline,
                // whatever was last synced is used.
                if (!OfflineManager.IsOfflineMode)
                {
                    await _caseReportData.PullSingleCaseReportAndData(caseReportId.Value);
                }
                // Task.Run keeps the sync-table read off the UI thread.
                var caseReport = await Task.Run(() => _caseReportData.RetrieveCaseReportDetailsFromSyncTables(caseReportId.Value));
                var hasPemission = HasCaseReportReadPermission(model.GroupId);
                if(caseReport != null) {
                    // Confidentiality overrides group permission: a confidential report is refused
                    // to a user without confidential access even if they are a creator or reader.
                    // A null report keeps the group result and is reported later by
                    // OpenCaseReportDetailPage.
                    if (caseReport.IsConfidential.GetValueOrDefault() && !CurrentUser.HasConfidentialAccess)
                    {
                        hasPemission = false;
                    }
                }                
                if (hasPemission)
                {
                    await OpenCaseReportDetailPage(caseReport);
                }
                else
                {
                    await AlertNotificationAsync("Unauthorized", NotificationResources.ErrorNoPermissionToView);
                }
            }

            await _passDownLogData.MarkAsRead(CurrentUserId, caseReportId, dailyEventId, null, OfflineManager.IsOfflineMode);
            // Updates the bound item directly so the row shows as read without reloading the list.
            model.IsRead = true;

            }
            catch (Exception)
            {
                // Any failure, including a parse error or a failed pull, ends in this generic
                // toast, and the finally block still dismisses the loading indicator.
                ErrorToastNotification("Unable to open. Please contact your administrator.", 3.0);
            }
            finally
            {
                DismissLoading();
            }
        }



        /// <summary>
        /// Filters by group when a real group (id &gt; 0) is selected, then by read status, then
        /// sorts and replaces the bound list. For example, group 5 with "UNREAD" keeps only group 5
        /// entries whose IsRead is false; any read-status value other than "READ" or "UNREAD"
        /// leaves the list unfiltered.
        /// </summary>
        public void LoadPassDownLogListFromCache()
        {
            var passDownLogList = _passDownLogData.GetPassDownLogListFromCache();

            // An empty cache clears the bound list and shows the no-records label.
            if (passDownLogList.Count > 0)
            {
                // filter by group if not set to all groups
                if (CurrentGroup.AutoCompleteObjectId > 0)
                {
                    passDownLogList = passDownLogList.Where(x => x.GroupId == CurrentGroup.AutoCompleteObjectId).ToList();
                }

                switch(CurrentFilters.IsReadStatus)
                {
                    case "READ":
                        passDownLogList = passDownLogList.Where(x => x.IsRead).ToList();
                        break;
                    case "UNREAD":
                        passDownLogList = passDownLogList.Where(x => !x.IsRead).ToList();
                        break;
                    default:
                        break;
                }

                // Sorting and ReplaceRange change the bound collection, so they run on the UI
                // thread; this method is also reached from Task.Run in
                // ExecuteGroupSelectedCommand.
                RunOnUiThread(() =>
                {
                    SortPassDownLogList(passDownLogList);
                });
                IsNoRecordsFoundLabelVisible = false;
            }
            else
            {
                RunOnUiThread(() => { PassDownLogList.ReplaceRange(new List<PassDownLogModel>()); });
                IsNoRecordsFoundLabelVisible = true;
            }

            // The stored last-updated time is re-read on every load, so a refresh that just saved
            // a new time shows it.
            SetLastUpdatedDateTimeValue();
        }

        /// <summary>
        /// Records the new group in both the bound property and the filters, then pulls from the
        /// server and reloads on a background thread. RefreshPassDownLogList only reloads on
        /// success, so the second load also redraws the list when the pull is skipped or fails.
        /// </summary>
        public async Task ExecuteGroupSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading();
            CurrentGroup = selectedItem;
            // Kept in CurrentFilters so LoadFilters can restore this selection after the panel is
            // reopened.
            CurrentFilters.GroupId = selectedItem.AutoCompleteObjectId;
            await Task.Run(async() =>
            {
                await RefreshPassDownLogList();
                LoadPassDownLogListFromCache();
            });
            DismissLoading();
        }

        /// <summary>
        /// When hidden, opens the panel and relabels the button "Reset". When open, restores
        /// defaults and reloads the pickers, but leaves the panel open and the list unchanged until
        /// Apply.
        /// </summary>
        private void ExecuteToggleFilterCommand()
        {
            if (!IsFilterVisible)
            {
                FilterAction = "Reset";
                IsFilterVisible = true;
                LoadFilters();
            }
            else
            {
                DisplayLoading();
                SetDefaultFilters();
                LoadFilters();
                DismissLoading();
            }
        }

        /// <summary>
        /// Flips the bound flag, the filter flag and the label together; the new direction takes
        /// effect at the next list load.
        /// </summary>
        private void ExecuteIsDescendingCommand()
        {
            if (IsDescending)
            {
                IsDescending = false;
                CurrentFilters.IsDescending = false;
                IsDescendingText = "Ascending";
            }
            else
            {
                IsDescending = true;
                CurrentFilters.IsDescending = true;
                IsDescendingText = "Descending";
            }
        }

        private void ExecuteSortChangedCommand()
        {
            // The picker writes only into the filters; the list is re-sorted when Apply closes the
            // panel.
            CurrentFilters.SortByText = CurrentSortItem;
        }

        private void ExecuteIsReadStatusSelectedCommand()
        {
            CurrentFilters.IsReadStatus = SelectedIsReadStatus;
        }
        private void ExecuteCloseCommand(string args)
        {
            // Only "Apply" reloads the list; any other argument just closes the panel, and values
            // already written into CurrentFilters take effect at the next reload.
            if (args == "Apply")
            {
                Analytics.TrackEvent("PassDownLog Filters Applied");
                DisplayLoading();
                // Cleared before reloading, so an empty result leaves no stale rows.
                PassDownLogList.Clear();
                LoadPassDownLogListFromCache();
                DismissLoading();
            }

            RunOnUiThread(() =>
            {
                FilterAction = "Filter";
                IsFilterVisible = false;
            });
        }

        /// <summary>
        /// Resets to all groups (-1), descending order, the first sort label and the first
        /// read-status option. For example, after Init SortTextList[0] is "Report Date", so a reset
        /// sorts by report date, newest first.
        /// </summary>
        private void SetDefaultFilters()
        {
            CurrentFilters = new PassDownLogFilters()
            {
                GroupId = -1,
                IsDescending = true
            };

            InitFilterCustomSortTextValues();
            CurrentFilters.SortByText = CurrentFilters.SortTextReportDate;
            // On the first call from Init both lists are empty, so SortByText keeps the
            // report-date label set just above.
            if (SortTextList != null && SortTextList.Count > 0)
            {
                CurrentFilters.SortByText = SortTextList[0];
            }
            if (IsReadStatusList != null && IsReadStatusList.Count > 0)
            {
                CurrentFilters.IsReadStatus = IsReadStatusList[0];
            }
        }

        /// <summary>
        /// Each lookup uses FirstOrDefault, so a filter value missing from its list sets the bound
        /// property to null. For CurrentGroup, the getter then substitutes a fresh "ALL GROUPS"
        /// placeholder.
        /// </summary>
        private void LoadFilters()
        {
            IsDescending = CurrentFilters.IsDescending;
            IsDescendingText = CurrentFilters.IsDescending ? "Descending" : "Ascending";
            CurrentSortItem = SortTextList.FirstOrDefault(x => x == CurrentFilters.SortByText);
            SelectedIsReadStatus = IsReadStatusList.FirstOrDefault(x => x == CurrentFilters.IsReadStatus);
            CurrentGroup = GroupList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentFilters.GroupId);
        }

        /// <summary>
        /// Sorts with the current direction, then maps each entry through the factory and swaps the
        /// bound contents in one ReplaceRange call.
        /// </summary>
        private void SortPassDownLogList(IList<PassDownLog> passDownLogList)
        {
            if (CurrentFilters.IsDescending)
            {
                passDownLogList = FilterPassDownListDescending(passDownLogList);
            }
            else
            {
                passDownLogList = FilterPassDownListAscending(passDownLogList);
            }
            PassDownLogList.ReplaceRange(passDownLogList.Select(p => _passDownLogFactory.Create(p)).ToList());
        }

        /// <summary>
        /// Picks the sort key by comparing SortByText to the labels set in
        /// InitFilterCustomSortTextValues; text matching none of them falls through to RecordDate.
        /// </summary>
        private IList<PassDownLog> FilterPassDownListDescending(IList<PassDownLog> passDownLogList)
        {
            if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReferenceNumber))
            {
                passDownLogList = passDownLogList.OrderByDescending(d => d.ReferenceNumber).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReportType))
            {
                passDownLogList = passDownLogList.OrderByDescending(d => d.Type).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReportLocation))
            {
                passDownLogList = passDownLogList.OrderByDescending(d => d.Location).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextIncidentActivityType))
            {
                passDownLogList = passDownLogList.OrderByDescending(d => d.IncidentActivityType).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextExpirationDate))
            {
                passDownLogList = passDownLogList.OrderByDescending(d => d.ExpirationDate).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextGroupName))
            {
                passDownLogList = passDownLogList.OrderByDescending(d => d.GroupName).ToList();
            }
            else
            {
                //Default : SortTextReportDate
                passDownLogList = passDownLogList.OrderByDescending(d => d.RecordDate).ToList();
            }

            return passDownLogList;
        }

        /// <summary>
        /// Mirrors the descending chain key for key; a new sort option needs a label, an entry in
        /// InitSortPicker and a branch in both chains.
        /// </summary>
        private IList<PassDownLog> FilterPassDownListAscending(IList<PassDownLog> passDownLogList)
        {
            if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReferenceNumber))
            {
                passDownLogList = passDownLogList.OrderBy(d => d.ReferenceNumber).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReportType))
            {
                passDownLogList = passDownLogList.OrderBy(d => d.Type).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReportLocation))
            {
                passDownLogList = passDownLogList.OrderBy(d => d.Location).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextIncidentActivityType))
            {
                passDownLogList = passDownLogList.OrderBy(d => d.IncidentActivityType).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextExpirationDate))
            {
                passDownLogList = passDownLogList.OrderBy(d => d.ExpirationDate).ToList();
            }
            else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextGroupName))
            {
                passDownLogList = passDownLogList.OrderBy(d => d.GroupName).ToList();
            }
            else
            {
                //Default : SortTextReportDate
                passDownLogList = passDownLogList.OrderBy(d => d.RecordDate).ToList();
            }

            return passDownLogList;
        }

        /// <summary>
        /// Report Date is added first, which is the SortTextList[0] that SetDefaultFilters uses as
        /// the default on reset.
        /// </summary>
        private void InitSortPicker()
        {
            InitFilterCustomSortTextValues();

            SortTextList.Clear();
            SortTextList.Add(CurrentFilters.SortTextReportDate);
            SortTextList.Add(CurrentFilters.SortTextReportType);
            SortTextList.Add(CurrentFilters.SortTextReferenceNumber);
            SortTextList.Add(CurrentFilters.SortTextReportLocation);
            SortTextList.Add(CurrentFilters.SortTextIncidentActivityType);
            SortTextList.Add(CurrentFilters.SortTextExpirationDate);
            SortTextList.Add(CurrentFilters.SortTextGroupName);

            CurrentFilters.SortByText = CurrentFilters.SortTextReportDate;
        }

        /// <summary>
        /// The sort labels live on the filter object, so each new PassDownLogFilters needs this
        /// call before its labels can be compared or listed.
        /// </summary>
        private void InitFilterCustomSortTextValues()
        {
            CurrentFilters.SortTextReferenceNumber = "Reference Number";
            CurrentFilters.SortTextReportDate = "Report Date";
            CurrentFilters.SortTextExpirationDate = "Expiration Date";
            CurrentFilters.SortTextReportLocation = "Location";
            CurrentFilters.SortTextGroupName = "Group";
            CurrentFilters.SortTextIncidentActivityType = "Incident/Activity Type";
            CurrentFilters.SortTextReportType = "Report Type";
            CurrentFilters.SortByText = CurrentFilters.SortTextReportDate;
        }

        private void InitIsReadStatusPicker()
        {
            IsReadStatusList.Clear();
            IsReadStatusList.AddRange(CurrentFilters.IsReadStatusOptions);
            // The first option becomes the default read-status filter.
            CurrentFilters.IsReadStatus = CurrentFilters.IsReadStatusOptions[0];
        }
        private void InitGroupAutoComplete()
        {
            GroupList.Clear();
            // The -1 entry matches the id used by the CurrentGroup placeholder and
            // SetDefaultFilters, so LoadFilters can find it. The permitted groups follow, sorted
            // by name.
            GroupList.Add(new AutoCompleteObject("ALL GROUPS", -1, ""));
            GroupList.AddRange(_userPermissionData.GetUserGroupsWithReadPermission(ZenmerelModuleType.PassDownLog).Select(g =>
                new AutoCompleteObject(g.Name, g.Id.Value, "")).OrderBy(x => x.AutoCompleteObjectText).ToList());
        }

        /// <summary>
        /// Tries the local sync table first; if the event is missing and the app is online, it
        /// pulls it and looks again, and opens nothing if it is still missing. Offline with no
        /// local copy, the user is told to go online.
        /// </summary>
        private async Task OpenDailyEventDetailPage(PassDownLogModel model)
        {
            int dailyEventId = int.Parse(model.ReportId);
            var dailyEvent = _dailyEventData.GetSyncTableDailyEventById(dailyEventId);

            if(dailyEvent != null)
            {
                await this.PushPageModelAsync<DailyEvent.DailyEventTabbedPageModel>(dailyEvent);
            }
            else if (!OfflineManager.IsOfflineMode)
            {
                await _dailyEventData.PullDailyEventById(dailyEventId);
                dailyEvent = _dailyEventData.GetSyncTableDailyEventById(dailyEventId);

                if (dailyEvent != null)
                {
                    await this.PushPageModelAsync<DailyEvent.DailyEventTabbedPageModel>(dailyEvent);
                }
            }
            else
            {
                ErrorToastNotification("Please return to online mode to fetch data for this report.", 3.0);
            }
        }

        private async Task OpenCaseReportDetailPage(CaseReport caseReport)
        {
            // A true result means no case report was available, and the toast wording depends on
            // whether the app is in offline mode.
            var unableToOpen = await SelectAndPushToCaseReportTabbedPage(caseReport);
            if(unableToOpen) {
                if(OfflineManager.IsOfflineMode) {
                    ErrorToastNotification("Please return to online mode to fetch data for this report.", 3.0);
                }
                else {
                    ErrorToastNotification("Unable to open. Please contact your administrator.", 3.0);
                }
            }
        }

        private bool HasDailyEventReadPermission(int groupId) {
            var permissions = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.DailyEvent, groupId);
            // A null permission record means no access; creators count as readers.
            return permissions != null && (permissions.IsCreator || permissions.IsReader);
        }

        private bool HasCaseReportReadPermission(int groupId) {
            var permissions = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.CaseReport, groupId);
            return permissions != null && (permissions.IsCreator || permissions.IsReader);
        }

        /// <summary>
        /// Returns true only when the report is null. When reached from CaseReportAddPageModel, it
        /// pops back and passes the report to that page instead of pushing the tabbed page.
        /// </summary>
        private async Task<bool> SelectAndPushToCaseReportTabbedPage(CaseReport caseReport)
        {
            var unableToOpen = false;
            if(caseReport != null) {
                if(PreviousPageModel is DailyEvent.CaseReportAddPageModel) {
                    PopPageModel(caseReport);
                }
                else {
                    await this.PushPageModelAsync<CaseReportTabbedPageModel>(caseReport);
                }
            }
            else {
                unableToOpen = true;
            }
            return unableToOpen;
        }

        private void SetLastUpdatedDateTimeValue()
        {
            // Reloads settings first so the timestamp read next is the value most recently saved.
            ApplicationSettings.Load();
            LastUpdatedDate = ApplicationSettings.PassDownLogLastUpdatedDateTime;
        }

        /// <summary>
        /// Pull and refresh all the PassDown Log data from the database
        /// </summary>
        private async Task RefreshPassDownLogList()
        {
            // With no connection, it shows a toast and stops; the cache is left as it was.
            if (!ConnectivityManager.IsConnected)
            {
                ErrorToastNotification(NotificationResources.ErrorNotConnectedToTheInternet, 3);
                IsRefreshing = false;
                return;
            }

            // In offline mode, a known unavailable server stops the refresh and keeps that state
            // flagged; otherwise the user is told the app is going online briefly to refresh.
            if (OfflineManager.IsOfflineMode)
            {
                if (AuthenticationManager.IsServerUnavailable)
                {
                    IsRefreshing = false;
                    AuthenticationManager.SetIsServerUnavailable(true);
                    return;
                }

                InfoToastNotification(NotificationResources.InfoTemporarilyGoingOnlineToRefreshData, 2);
            }

            // Tracks whether anything failed; the "up to date" toast is shown only when the load
            // succeeded and the user is still authenticated against an available server.
            var hasError = false;
            try
            {
                await _passDownLogData.LoadPassDownLogAndData(true);
                // Reloads the cache into the list only after a successful pull.
                LoadPassDownLogListFromCache();
            }
            catch (Exception ex)
            {                
                hasError = true;
                ErrorToastNotification("Unable to update list   " + ex.Message, 5);
            }

            IsRefreshing = false;

            // Authentication or server state after the pull can mark the refresh as failed even
            // when no exception was thrown.
            if (!AuthenticationManager.IsAuthenticated || AuthenticationManager.IsServerUnavailable)
            {
                hasError = true;
            }

            if (hasError == false)
            {
                InfoToastNotification(NotificationResources.InfoYourLocalDataisUpToDate, 1);
            }
        }

        /// <summary>
        /// Custom Format for PassDownLog Last Updated Date and Time.
        /// </summary>
        private string ApplyCustomFormat(DateTime? dateToFormat)
        {
            if (!dateToFormat.HasValue)
            {
                // A null Nullable<DateTime> gives an empty string from ToString.
                return dateToFormat.ToString();
            }

            // Uses the format stored under key -1 and splits the formatted text on spaces. The
            // first piece is taken as the date and the second as the time, joined with a bar. A
            // format that yields three pieces, such as date, time and AM/PM marker, keeps only the
            // first two.
            var formatValue = ZenmerelMobileSession.GroupDateTimeFormatDict[-1];
            var dateTimeSplit = dateToFormat.Value.ToString(formatValue).Split(' ');
            var dateValue = dateTimeSplit[0];
            var timeValue = dateTimeSplit[1];
            var formattedValue = $"{dateValue}  |  {timeValue}";
            return formattedValue;
        }
    }
}
