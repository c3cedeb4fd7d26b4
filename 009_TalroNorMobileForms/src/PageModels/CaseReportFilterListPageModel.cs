/*
 * Drives a case report search screen: a filter panel, a paged result list, and actions to open an
 * existing report or create a new one. Init builds the filter state once through InitData, which
 * fills the group, officer and sort lists and then copies CurrentFilters into the bound display
 * properties through LoadFilters. The commands write each user choice into both a display property
 * and CurrentFilters. Applying the filters resets paging and calls GetSearchResults, which asks
 * BuildCaseReportModelsFiltered for one page from the online or offline data and sorts the loaded
 * rows locally. CurrentFilters, _currentPage and _hasReportsToLoad are shared by the search,
 * paging and reset paths.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Resources;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.PageModels;
using TELRETIA.Dto.Interface;
using TELRETIA.Dto;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Models;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Util;
using TalroNor.Mobile.Forms.Models;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using TELRETIA.Portable.DTO.CaseReport;
using static TalroNor.Mobile.Forms.Util.ZenmerelMobileSession;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class CaseReportFilterListPageModel : TalroNorBasePageModel
    {
        #region Properties
        /// <summary>
        /// Results bound to the list view. GetSearchResults either swaps in a whole new collection
        /// (first page, or any offline search) or appends to this one (later online pages).
        /// </summary>
        ObservableRangeCollection<CaseReportSearchModel> _caseReportList = new ObservableRangeCollection<CaseReportSearchModel>();
        public ObservableRangeCollection<CaseReportSearchModel> CaseReportList
        {
            get { return _caseReportList; }
            // Raises the change on every assignment, even when the same collection is set again.
            set
            {
                _caseReportList = value;
                RaisePropertyChanged(nameof(CaseReportList));
            }
        }

        CaseReportFilters _currentFilters;
        public CaseReportFilters CurrentFilters
        {
            get { return _currentFilters; }
            set
            {
                if (_currentFilters != value)
                {
                    _currentFilters = value;
                    RaisePropertyChanged(nameof(CurrentFilters));
                }
            }
        }

        CaseReportSearchModel _selectedCaseReport;
        public CaseReportSearchModel SelectedCaseReport
        {
            get { return _selectedCaseReport; }
            // Opening happens from the setter. It waits at most 100 ms for
            // ExecuteSelectedCaseReport and then clears the selection back to null, so the list
            // shows no highlighted row and the same row can be tapped again.
            set
            {
                _selectedCaseReport = value;
                ExecuteSelectedCaseReport(_selectedCaseReport).Wait(100);
                _selectedCaseReport = null;
                RaisePropertyChanged(nameof(SelectedCaseReport));
            }
        }

        /// <summary>
        /// The panel starts shown. ExecuteCloseCommand hides it and ExecuteToggleFilterCommand
        /// shows it again.
        /// </summary>
        bool _isFilterVisible = true;
        public bool IsFilterVisible
        {
            get { return _isFilterVisible; }
            set
            {
                if (_isFilterVisible != value)
                {
                    _isFilterVisible = value;
                    RaisePropertyChanged(nameof(IsFilterVisible));
                }
            }
        }

        /// <summary>
        /// Label for the toggle button. It reads "Reset" while the panel is open and "Filter" after
        /// ExecuteCloseCommand has closed it.
        /// </summary>
        string _filterAction = "Reset";
        public string FilterAction
        {
            get { return _filterAction; }
            set
            {
                if (_filterAction != value)
                {
                    _filterAction = value;
                    RaisePropertyChanged(nameof(FilterAction));
                }
            }
        }

        /// <summary>
        /// Mirrors CurrentFilters.IsDescending for binding. ExecuteIsDescendingCommand and
        /// LoadFilters set it together with IsDescendingText.
        /// </summary>
        bool _isDescending;
        public bool IsDescending
        {
            get => _isDescending;
            set
            {
                if (_isDescending != value)
                {
                    _isDescending = value;
                    RaisePropertyChanged(nameof(IsDescending));
                }
            }
        }

        string _isDescendingText;
        public string IsDescendingText
        {
            get => _isDescendingText;
            set
            {
                if (_isDescendingText != value)
                {
                    _isDescendingText = value;
                    RaisePropertyChanged(nameof(IsDescendingText));
                }
            }
        }

        /// <summary>
        /// The picker's current entry from SortTextList. Only SortChangedCommand copies it into
        /// CurrentFilters.SortByText.
        /// </summary>
        string _currentSortItem;
        public string CurrentSortItem
        {
            get => _currentSortItem;
            set
            {
                _currentSortItem = value;
                RaisePropertyChanged(nameof(CurrentSortItem));
            }
        }

        string _currentLocation = String.Empty;
        public string CurrentLocation
        {
            get => _currentLocation;
            set
            {
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    RaisePropertyChanged(nameof(CurrentLocation));

                }
            }
        }

        /// <summary>
        /// The getter creates an "ALL GROUPS" entry with id -1 whenever the field is null.
        /// LoadFilters may store null when no group matches, and the next read then yields the
        /// placeholder, so RefreshOfficerAutoComplete can always read an id.
        /// </summary>
        AutoCompleteObject _currentGroup;
        public AutoCompleteObject CurrentGroup
        {
            get
            {
                if(_currentGroup == null)
                {
                    _currentGroup = new AutoCompleteObject("ALL GROUPS", -1, "");
                }

                return _currentGroup;
            }

            private set
            {
                if(_currentGroup != value)
                {
                    _currentGroup = value;
                    RaisePropertyChanged(nameof(CurrentGroup));
                }
            }
        }

        /// <summary>
        /// InitSortPicker fills this in the order report date, reference number, officer, and
        /// SetDefaultFilters takes the first entry as the default sort.
        /// </summary>
        public ObservableRangeCollection<string> SortTextList { get; private set; } = new ObservableRangeCollection<string>();

        /// <summary>
        /// Filled by InitGroupAutoComplete: an "ALL GROUPS" entry with id -1 first, then every
        /// group sorted by name.
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> GroupList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        AutoCompleteObject _currentOfficer;
        public AutoCompleteObject CurrentOfficer
        {
            get => _currentOfficer;
            private set
            {
                if (_currentOfficer != value)
                {
                    _currentOfficer = value;
                    RaisePropertyChanged(nameof(CurrentOfficer));
                }
            }
        }

        /// <summary>
        /// Rebuilt by RefreshOfficerAutoComplete whenever the group changes or the filters are
        /// reset. Its contents depend on offline mode.
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> OfficerList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    RaisePropertyChanged(nameof(IsLoading));
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// One-based page number sent with every request. ExecuteLoadNextPageCommand raises it, and
        /// a fresh apply or reset sets it back to 1.
        /// </summary>
        int _currentPage = 1;
        /// <summary>
        /// Can-execute state of LoadNextPageCommand. GetSearchResults clears it when a later page
        /// comes back empty or overlapping, and an online Apply sets it again.
        /// </summary>
        bool _hasReportsToLoad = true;

        private readonly ICaseReportData _caseReportData;
        private readonly ILocationData _locationData;
        private readonly IUserData _userData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly IFieldDefFieldData _fieldDefFieldData;
        private readonly IGroupData _groupData;

        /// <summary>
        /// Kept so the handler attached on the previous add can be detached from that earlier page
        /// before a new page and handler are created.
        /// </summary>
        private IAutoCompleteListPage _groupAutoComplete;
        private EventHandler<AutoCompleteObject> _groupSelectedCallback;
        #endregion

        #region Case Report Custom Module Names
        public MobileFieldConfig CaseNumberMobileFieldConfig { get; set; }
        public MobileFieldConfig OfficerMobileFieldConfig { get; set; }

        /// <summary>
        /// Prefixes " Search" with the module name returned for case reports. A null name falls
        /// back to "Case Report Search".
        /// </summary>
        public string CaseReportCustomModuleName
        {
            get
            {
                var caseReportName = _userData.GetModuleName(ReportType.CaseReport);
                return caseReportName != null ? caseReportName + " Search" : "Case Report Search";
            }
        }
        #endregion

        #region Group Singleton

        /// <summary>
        /// Set by InitData when exactly one group id exists. The field-definition ids below switch
        /// on it.
        /// </summary>
        public bool IsSingleGroup { get; set; }

        public int SingleGroupId { get; set; }

        public int FieldDefPageId => IsSingleGroup ? (int)FieldDefPageEnum.Page.CaseReportMain : (int)FieldDefPageEnum.Page.ReportSearchMain;

        /// <summary>
        /// For example, a user with only group 7 gets FieldDefGroupId 7 and the case report main
        /// page id. With several groups these become -1 and the report search main page id.
        /// </summary>
        public int FieldDefGroupId => IsSingleGroup ? SingleGroupId : -1;

        public string GroupFieldDefControlId => IsSingleGroup ? "ddGroup" : "ddGroupList";

        public string LocationFieldDefControlId => IsSingleGroup ? "Location1" : "ddtLocation";

        public string OfficerFieldDefControlId => IsSingleGroup ? "ddUserList" : "ddOfficerQuery";
        #endregion

        #region Edit Permissions
        private bool _hasCreatePermission;
        /// <summary>
        /// Refreshed on each Init, so a change in group permissions is seen when the page is shown
        /// again.
        /// </summary>
        public bool HasCreatePermission
        {
            get => _hasCreatePermission;
            set {
                _hasCreatePermission = value;
                RaisePropertyChanged(nameof(HasCreatePermission));
            }
        }

        #endregion

        #region ICommands
        public ICommand AddCaseReportCommand { get; private set; }
        public ICommand ToggleFilterCommand { get; private set; }
        public ICommand IsDescendingCommand { get; private set; }
        public ICommand SortChangedCommand { get; private set; }
        public ICommand GroupSelectedCommand { get; private set; }
        public ICommand OfficerSelectedCommand { get; private set; }
        public ICommand LocationSelectedCommand { get; private set; }
        public ICommand LoadNextPageCommand { get; private set; }
        #endregion

        /// <summary>
        /// Stores the data services and wires every command. LoadNextPageCommand gets
        /// HasReportsToLoad as its can-execute check, so paging stops once GetSearchResults clears
        /// _hasReportsToLoad.
        /// </summary>
        public CaseReportFilterListPageModel(ICaseReportData caseReportData, ILocationData locationData,
            IUserData userData, IUserPermissionData userPermissionData, IFieldDefFieldData fieldDefFieldData, IGroupData groupData)
        {
            _caseReportData = caseReportData;
            _locationData = locationData;
            _userData = userData;
            _userPermissionData = userPermissionData;
            _fieldDefFieldData = fieldDefFieldData;
            _groupData = groupData;

            //Commands
            AddCaseReportCommand = GetTapCommand(async () => await ExecuteAddCaseReportCommand());
            ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
            CloseCommand = GetTapCommand<string>(async (e) => await ExecuteCloseCommand(e));
            IsDescendingCommand = GetTapCommand(ExecuteIsDescendingCommand);
            SortChangedCommand = GetTapCommand(ExecuteSortChangedCommand);
            GroupSelectedCommand = GetTapCommand<AutoCompleteObject>(async e => await ExecuteGroupSelectedCommand(e));
            OfficerSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteOfficerSelectedCommand);
            LocationSelectedCommand = GetTapCommand<ITreeNode>(async (e) => await ExecuteLocationSelectedCommand(e));
            LoadNextPageCommand = GetTapCommand(async () => await ExecuteLoadNextPageCommand(), HasReportsToLoad);
        }

        #region Interface Methods
        /// <summary>
        /// Filter state is built only on the first call, while CurrentFilters is null. Coming back
        /// to the page keeps the previous filters and results.
        /// </summary>
        public void Init()
        {
            if (CurrentFilters == null)
            {
                InitData();
            }
            HasCreatePermission = SetHasCreatePermission();
        }

        /// <summary>
        /// Any value handed back by a page popped to this one re-runs the search as if Apply had
        /// been pressed. The value itself is ignored.
        /// </summary>
        public async override void ReverseInit(object value)
        {
            await ExecuteCloseCommand("Apply");
        }
        #endregion

        /// <summary>
        /// Order matters here. SetDefaultFilters runs while SortTextList is still empty, so it
        /// skips the field-config labels that InitSortPicker has not yet loaded.
        /// RefreshOfficerAutoComplete reads CurrentGroup, which is still the -1 placeholder.
        /// LoadFilters runs last so it can match the filter ids against the lists just built.
        /// </summary>
        public void InitData()
        {
            IsSingleGroup = _groupData.GetAllGroupIds().Count == 1;
            if (IsSingleGroup)
            {
                SingleGroupId = _groupData.GetAllGroupIds()[0];
            }

            SetDefaultFilters();
            IsFilterVisible = true;
            InitGroupAutoComplete();
            RefreshOfficerAutoComplete();
            InitSortPicker();
            LoadFilters();
        }

        #region ICommands Logic
        /// <summary>
        /// A null model is ignored. Any exception while opening is treated the same as a report
        /// that could not be found, and the error toast is shown after the loading indicator is
        /// dismissed.
        /// </summary>
        public async Task ExecuteSelectedCaseReport(CaseReportSearchModel model)
        {
            if (model == null)
            {
                return;
            }

            await DisplayLoadingAsync("Loading...");

            bool unableToOpen;
            try
            {
                unableToOpen = await SelectAndPushToCaseReportTabbedPage(model.ReportId);
            }
            catch (Exception)
            {
                unableToOpen = true;
            }

            DismissLoading();

            if (unableToOpen)
            {
                ErrorToastNotification("Unable to open. Please contact your administrator.", 3);
            }
        }

        async Task ExecuteAddCaseReportCommand()
        {
            // Unsubscribe to the event if it is subscribed to
            if (_groupAutoComplete != null && _groupSelectedCallback != null)
            {
                _groupAutoComplete.SelectItemInListEvent -= _groupSelectedCallback;
            }

            // Lists groups for module 104 where the user's case report role has IsCreator. A group
            // without an id is checked as -1, and a missing permission counts as not a creator.
            List<AutoCompleteObject> assignedGroups = _groupData.GetAllGroupsForModule(104)
                .Where(x => _userPermissionData.GetUserRolePermission(ZenmerelModuleType.CaseReport, x.Id ?? -1)?.IsCreator ?? false)
                .OrderBy(x => x.Name)
                .Select(x => new AutoCompleteObject(x.Name, x.Id.Value, ""))
                .ToList();

            // When no group allows creating, an alert is shown and no picker is opened.
            if (assignedGroups.Count < 1)
            {
                await DisplayAlert("Permissions:", "You do not have the appropriate permissions to do this", "Ok");
                return;
            }

            // Creates a new case report for the current user in the chosen group and opens it in
            // the tabbed page, with a loading indicator around the push.
            _groupSelectedCallback = async (s, e) =>
            {
                await this.DisplayLoadingAsync("Loading...");
                var newCaseReport = _caseReportData.NewCaseReport(CurrentUserId, e.AutoCompleteObjectId);

                await PushPageModelAsync<CaseReportTabbedPageModel>(newCaseReport);

                this.DismissLoading();
            };
            _groupAutoComplete = CreateAutoCompleteListPage(assignedGroups.ToArray());
            _groupAutoComplete.SelectItemInListEvent += _groupSelectedCallback;
            _groupAutoComplete.Open();
        }

        /// <summary>
        /// Only records the choice. The loaded rows are re-sorted on the next search, not now.
        /// </summary>
        void ExecuteSortChangedCommand()
        {
            CurrentFilters.SortByText = CurrentSortItem;
        }

        /// <summary>
        /// Changing the group also resets the officer and location filters. For example, if the
        /// current user is not in the new group's officer list, CurrentOfficer becomes null and
        /// OfficerId falls back to -1, which means no officer filter. The location goes back to the
        /// default entry.
        /// </summary>
        async Task ExecuteGroupSelectedCommand(AutoCompleteObject selectedItem)
        {
            this.DisplayLoading("Loading...");
            CurrentGroup = selectedItem;
            CurrentFilters.GroupId = selectedItem.AutoCompleteObjectId;
            await RunOnUiThreadAsync(() =>
            {
                RefreshOfficerAutoComplete();
                CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentUserId);
                CurrentFilters.OfficerId = CurrentOfficer?.AutoCompleteObjectId ?? -1;
                CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
                CurrentFilters.LocationId = AutoCompleteObject.Default.AutoCompleteObjectId;
            });
            DismissLoading();
        }

        /// <summary>
        /// Writes the id straight into the filters. The "ALL OFFICERS" entry carries -1, which
        /// BuildCaseReportModelsFiltered treats as no officer filter.
        /// </summary>
        void ExecuteOfficerSelectedCommand(AutoCompleteObject selectedItem)
        {
            this.DisplayLoading("Loading...");
            CurrentOfficer = selectedItem;
            CurrentFilters.OfficerId = selectedItem.AutoCompleteObjectId;
            DismissLoading();
        }

        /// <summary>
        /// The node must carry an Id, because its value becomes the location filter. Its full path
        /// text is shown as the current location.
        /// </summary>
        async Task ExecuteLocationSelectedCommand(ITreeNode e)
        {
            this.DisplayLoading("Loading...");
            await Task.Run(() =>
            {
                CurrentLocation = e.FullString;
                CurrentFilters.LocationId = e.Id.Value;
            });
            DismissLoading();
        }

        /// <summary>
        /// The IsLoading guard drops calls that arrive while a page is still loading. The page
        /// number is raised before the fetch, so GetSearchResults sees a page above 1 and appends
        /// instead of replacing.
        /// </summary>
        async Task ExecuteLoadNextPageCommand()
        {
            if (IsLoading)
            {
                return;
            }

            _currentPage++;
            IsLoading = true;
            try
            {
                //Accessing the database needs to be on the UI thread
                await RunOnUiThreadAsync(async () => await GetSearchResults());
            }
            catch (Exception)
            {
                ErrorToastNotification("Error loading case reports from server", 3);
            }
            finally
            {
                // IsLoading is cleared on the UI thread whether the fetch succeeded or failed, so
                // the next scroll can request again.
                RunOnUiThread(() => 
                {
                    IsLoading = false;
                });
            }
        }

        /// <summary>
        /// Returns true when the report could not be opened. Online, the report and its data are
        /// first pulled into the local sync tables. The details are then always read from those
        /// tables on a background task, so offline mode opens whatever is already stored locally.
        /// </summary>
        async Task<bool> SelectAndPushToCaseReportTabbedPage(string reportId)
        {
            bool unableToOpen = false;

            if (!OfflineManager.IsOfflineMode)
            {
                await _caseReportData.PullSingleCaseReportAndData(new Guid(reportId), true);
            }

            var caseReportDetails = await Task.Run(() => _caseReportData.RetrieveCaseReportDetailsFromSyncTables(new Guid(reportId)));

            if (caseReportDetails != null)
            {
                // When this search was reached from the add page, the details are handed back to
                // that page by popping instead of pushing a new tabbed page.
                if (PreviousPageModel is CaseReportAddPageModel)
                {
                    PopPageModel(caseReportDetails);
                }
                else
                {
                    await PushPageModelAsync<CaseReportTabbedPageModel>(caseReportDetails);
                }

            }
            else
            {
                unableToOpen = true;
            }

            return unableToOpen;
        }

        /// <summary>
        /// SetFieldDefConfigs must come first, because InitFilterCustomSortTextValues reads the
        /// names from those configs.
        /// </summary>
        void InitSortPicker()
        {
            SetFieldDefConfigs();
            InitFilterCustomSortTextValues();
            SortTextList.Clear();
            SortTextList.Add(CurrentFilters.SortTextReportDate);
            SortTextList.Add(CurrentFilters.SortTextReferenceNumber);
            SortTextList.Add(CurrentFilters.SortTextOfficer);
            CurrentFilters.SortByText = CurrentFilters.SortTextReportDate;
        }

        /// <summary>
        /// Group ids are read with .Value, so every group returned here must have an id.
        /// </summary>
        void InitGroupAutoComplete()
        {
            GroupList.Clear();
            GroupList.Add(new AutoCompleteObject("ALL GROUPS", -1, ""));
            var groupList = _groupData.GetAllGroups()
                .Select(g => new AutoCompleteObject(g.Name, g.Id.Value, ""))
                .OrderBy(x => x.AutoCompleteObjectText)
                .ToList();
            GroupList.AddRange(groupList);
        }

        /// <summary>
        /// Offline, the list holds only the logged-in user as "Last, First", with no "ALL OFFICERS"
        /// entry, and stays empty if no person record exists. Online, it starts with "ALL OFFICERS"
        /// (-1) and adds the officers of CurrentGroup that the user's permissions allow, sorted by
        /// name, mapping each key to the id and each value to the text.
        /// </summary>
        void RefreshOfficerAutoComplete()
        {
            OfficerList.Clear();
            if (OfflineManager.IsOfflineMode)
            {
                var person = _userData.GetPersonByUserId(LoggedInUser.Id);
                if (person == null)
                {
                    return;
                }

                var name = person.LastName + ", " + person.FirstName;
                OfficerList.Add(new AutoCompleteObject(name, ZenmerelMobileSession.LoggedInUser.Id.Value, ""));
            }
            else
            {
                OfficerList.Add(new AutoCompleteObject("ALL OFFICERS", -1, ""));
                OfficerList.AddRange(_userData
                    .GetGroupMemberOfficerIdAndNameListByUserPermissions(ZenmerelMobileSession.LoggedInUser.Id ?? -1, CurrentGroup.AutoCompleteObjectId)
                    .Select(g => new AutoCompleteObject(g.Value, g.Key, ""))
                    .OrderBy(x => x.AutoCompleteObjectText)
                    .ToList());
            }

        }

        /// <summary>
        /// The default window is today only. For example, it runs from 00:00:00 to 23:59:59,
        /// because one day is added and one second taken away. The officer defaults to the current
        /// user and the sort to descending.
        /// </summary>
        void SetDefaultFilters()
        {
            CurrentFilters = new CaseReportFilters
            {
                ReferenceNumber = "",
                GroupId = -1,
                LocationId = -1,
                OfficerId = ZenmerelMobileSession.CurrentUserId,
                StartDateTime = DateTime.Today,
                EndDateTime = DateTime.Today.AddDays(1).AddSeconds(-1),
                IncludeDeleted = false,
                IsDescending = true
            };
            _currentPage = 1;
            // The sort labels are only refilled once InitSortPicker has filled SortTextList,
            // because before that the field configs they read are not loaded.
            if (SortTextList != null && SortTextList.Count > 0)
            {
                InitFilterCustomSortTextValues();
                CurrentFilters.SortByText = SortTextList[0];
            }
        }

        /// <summary>
        /// The reference-number and officer labels take the configured field names, so the sort
        /// picker matches what the forms call those fields. This also resets the sort to report
        /// date.
        /// </summary>
        void InitFilterCustomSortTextValues()
        {
            CurrentFilters.SortTextReferenceNumber = CaseNumberMobileFieldConfig.Name;
            CurrentFilters.SortTextReportDate = "Report Date";
            CurrentFilters.SortTextOfficer = OfficerMobileFieldConfig.Name;
            CurrentFilters.SortByText = CurrentFilters.SortTextReportDate;
        }

        /// <summary>
        /// With the panel hidden, this only shows it again and re-displays the current filters.
        /// With the panel visible, it acts as Reset and restores the defaults.
        /// </summary>
        void ExecuteToggleFilterCommand()
        {
            if (!IsFilterVisible)
            {
                FilterAction = "Reset";
                IsFilterVisible = true;
                LoadFilters();
            }
            else
            {
                this.DisplayLoading("Loading...");
                // The officer list is rebuilt after LoadFilters, so the officer is matched again
                // in the refreshed entries.
                SetDefaultFilters();
                LoadFilters();
                RefreshOfficerAutoComplete();
                CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentFilters.OfficerId);
                this.DismissLoading();
            }
        }

        /// <summary>
        /// Only "Apply" runs a search. Any other value just closes the panel.
        /// </summary>
        async Task ExecuteCloseCommand(string args)
        {
            if (args == "Apply")
            {
                Analytics.TrackEvent("Case Report Search Filters Applied", null);
                this.DisplayLoading("Loading...");

                // Online, the list and paging are reset before page 1 is fetched. Offline this is
                // skipped, because GetSearchResults replaces the list for every offline search
                // anyway.
                if (!OfflineManager.IsOfflineMode)
                {
                    CaseReportList.Clear();
                    _hasReportsToLoad = true;
                    _currentPage = 1;
                }

                try
                {
                    await RunOnUiThreadAsync(async () => await GetSearchResults());
                }
                catch (Exception)
                {
                    ErrorToastNotification("Error loading case reports from server", 3);
                }
                finally
                {
                    this.DismissLoading();
                }
            }

            // Runs for every close, including a failed search, switching the toggle button to
            // "Filter" and hiding the panel.
            RunOnUiThread(() =>
            {
                FilterAction = "Filter";
                IsFilterVisible = false;
            });
        }

        /// <summary>
        /// Flips the bound flag, the filter and the label together. The loaded rows are only
        /// re-sorted on the next search.
        /// </summary>
        void ExecuteIsDescendingCommand()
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

        /// <summary>
        /// Sorts only the rows already loaded, by comparing SortByText with the three label
        /// strings. If no label matches, the order is left unchanged. Because the whole list is
        /// replaced, rows appended from later pages are merged into one order rather than kept page
        /// by page.
        /// </summary>
        void SortCaseReportList()
        {
            if (CurrentFilters.IsDescending)
            {
                if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReferenceNumber))
                {
                    CaseReportList.ReplaceRange(CaseReportList.OrderByDescending(d => d.ReportNumber).ToList());
                }
                else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReportDate))
                {
                    CaseReportList.ReplaceRange(CaseReportList.OrderByDescending(d => d.ReportDateTime).ToList());
                }
                else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextOfficer))
                {
                    CaseReportList.ReplaceRange(CaseReportList.OrderByDescending(d => d.OfficerName).ToList());
                }
            }
            else
            {
                if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReferenceNumber))
                {
                    CaseReportList.ReplaceRange(CaseReportList.OrderBy(d => d.ReportNumber).ToList());
                }
                else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextReportDate))
                {
                    CaseReportList.ReplaceRange(CaseReportList.OrderBy(d => d.ReportDateTime).ToList());
                }
                else if (CurrentFilters.SortByText.Equals(CurrentFilters.SortTextOfficer))
                {
                    CaseReportList.ReplaceRange(CaseReportList.OrderBy(d => d.OfficerName).ToList());
                }
            }
        }

        /// <summary>
        /// Copies the filter values into the bound display properties. Each lookup yields null when
        /// no list entry has the stored id.
        /// </summary>
        void LoadFilters()
        {
            IsDescending = CurrentFilters.IsDescending;
            IsDescendingText = CurrentFilters.IsDescending ? "Descending" : "Ascending";
            CurrentSortItem = SortTextList.FirstOrDefault(x => x == CurrentFilters.SortByText);
            CurrentGroup = GroupList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentFilters.GroupId);
            CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentFilters.OfficerId);
            // Only positive location ids are real locations. Those are looked up in the location
            // cache to show the full path, and -1 shows the default entry's text.
            if (CurrentFilters.LocationId > 0)
            {
                var location = _locationData.GetLocationCacheById(CurrentFilters.LocationId);
                CurrentLocation = location.FullString;
            }
            else
            {
                CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
            }
        }

        /// <summary>
        /// Builds one page into a fresh collection and then decides between appending and
        /// replacing.
        /// </summary>
        async Task GetSearchResults()
        {
            var caseReportModels = new ObservableRangeCollection<CaseReportSearchModel>();
            await BuildCaseReportModelsFiltered(caseReportModels);

            if (_currentPage > 1 && !OfflineManager.IsOfflineMode)
            {
                // A later online page is discarded if it is empty or shares any ReportId with the
                // rows already shown, and paging then stops. For example, if page 3 repeats one
                // report, none of its rows are added and LoadNextPageCommand becomes disabled.
                if (caseReportModels.Count == 0 || caseReportModels.Any(x => CaseReportList.Any(c => c.ReportId == x.ReportId)))
                {
                    if (caseReportModels.Count == 0)
                    {
                        InfoToastNotification(NotificationResources.InfoNoMoreReportsAvailable, 3);
                    }
                    _hasReportsToLoad = false;
                }
                else
                {
                    CaseReportList.AddRange(caseReportModels, NotifyCollectionChangedAction.Add);
                }
            }
            else
            {
                // The first page, and every offline search, replaces the list outright.
                CaseReportList = caseReportModels;
            }

            if (CaseReportList.Count > 0)
            {
                SortCaseReportList();
            }
        }

        async Task BuildCaseReportModelsFiltered(ObservableRangeCollection<CaseReportSearchModel> caseReportModels)
        {
            CaseReportRequest caseReportRequest;
            // A non-blank reference number searches all groups with only that number, the deleted
            // flag and the page. Dates, officer and location are ignored.
            if (!string.IsNullOrWhiteSpace(CurrentFilters.ReferenceNumber))
            {
                caseReportRequest = new CaseReportRequest
                {
                    GroupId = -1,
                    ReferenceNumber = CurrentFilters.ReferenceNumber,
                    IncludeDeletedInSearchResults = CurrentFilters.IncludeDeleted,
                    Page = _currentPage
                };
            }
            else
            {
                // Otherwise the date window is always sent. Group and officer ids of 0 or less
                // mean no restriction, as -1 and null respectively.
                caseReportRequest = new CaseReportRequest
                {
                    Start = CurrentFilters.StartDateTime,
                    End = CurrentFilters.EndDateTime,
                    GroupId = (CurrentFilters.GroupId > 0) ? CurrentFilters.GroupId : -1,
                    SearchOfficerId = (CurrentFilters.OfficerId > 0) ? CurrentFilters.OfficerId : null,
                    IncludeDeletedInSearchResults = CurrentFilters.IncludeDeleted,
                    Page = _currentPage
                };
                // A location filter is sent nested inside a Report with a ReportAddress, whose
                // fk_Location is the chosen id.
                if (CurrentFilters.LocationId > 0)
                {
                    caseReportRequest.Report = new Report
                    {
                        ReportAddress = new ReportAddress
                        {
                            fk_Location = CurrentFilters.LocationId
                        }
                    };
                }
            }

            // Offline searches run synchronously against local data. Online searches await the
            // server call.
            if (OfflineManager.IsOfflineMode)
            {
                caseReportModels.AddRange(_caseReportData.SearchOfflineCaseReportsWithOptions(caseReportRequest), NotifyCollectionChangedAction.Add);
            }
            else
            {
                caseReportModels.AddRange(await _caseReportData.SearchCaseReportsWithOptions(caseReportRequest), NotifyCollectionChangedAction.Add);
            }
        }

        /// <summary>
        /// Can-execute check for LoadNextPageCommand.
        /// </summary>
        bool HasReportsToLoad()
        {
            return _hasReportsToLoad;
        }


        /// <summary>
        /// Works out the single-group case itself from the group ids, instead of reading
        /// IsSingleGroup. It then loads the case number and officer field configs for that page and
        /// group, passing the label shown alongside each.
        /// </summary>
        void SetFieldDefConfigs()
        {
            var singleGroupId = -1;
            var isSingleGroup = _groupData.GetAllGroupIds().Count == 1;

            if (isSingleGroup)
            {
                singleGroupId = _groupData.GetAllGroupIds()[0];
                CaseNumberMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCaseNumber", 1, singleGroupId, "Case Number");
                OfficerMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddUserList", 1, singleGroupId, "Report Recorder");
            }
            else
            {
                CaseNumberMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCaseNumber", 76, singleGroupId, "Case Number");
                OfficerMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddOfficerQuery", 76, singleGroupId, "Officer");
            }
        }

        /// <summary>
        /// True when any group the user belongs to grants create permission for case reports. This
        /// drives the visibility of the add action.
        /// </summary>
        private bool SetHasCreatePermission()
        {
            return _userPermissionData.UserBelongsToAGroupWithCreatePermission(ZenmerelModuleType.CaseReport);
        }

        #endregion
    }
}
