/*
 * Backs a citation search screen. It keeps one CitationFilters object holding group, officer,
 * location, date range, sort label and direction, mirrors it into bindable properties, and turns
 * it into a CitationRequest. Init builds lists and default filters only on its first call;
 * InitData then ends with LoadFilters, which copies the filters into the display properties.
 * Applying the filter, through ExecuteCloseCommand with "Apply" or through ReverseInit, queries
 * either the server page by page or, offline, the local sync tables. It then drops rows the user
 * may not read and sorts CitationList in place. Tapping a row pulls and opens that citation, and
 * the add command lets the user pick a group where they may create one.
 */
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using TalroNor.Mobile.Resources;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Citation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TELRETIA.Mobile.Core.Models;
using static Microsoft.AppCenter.Analytics.Analytics;
using Citation = TELRETIA.Portable.DTO.Citation.Citation;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class CitationFilterListPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Data services supplied through the constructor and never reassigned.
        /// </summary>
        private readonly ICitationData _citationData;
        private readonly ILocationData _locationData;
        private readonly IUserData _userData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly IFieldDefFieldData _fieldDefFieldData;
        private readonly IGroupData _groupData;

        /// <summary>
        /// Rows bound to the results list. Server pages are appended to this same instance, while
        /// an offline search replaces it through the CitationList setter.
        /// </summary>
        private ObservableRangeCollection<CitationSearch> _citationList = new ObservableRangeCollection<CitationSearch>();

        /// <summary>
        /// Filter state behind every search and request. It stays null until InitData runs, which
        /// is why Init uses it as its first-run check.
        /// </summary>
        private CitationFilters _currentCitationFilters;
        private CitationSearch _selectedCitation;

        private bool _isFilterVisible = true;
        /// <summary>
        /// Text of the toggle button: "Reset" while the filter panel is open, "Filter" once
        /// ExecuteCloseCommand closes it.
        /// </summary>
        private string _filterAction = "Reset";
        private bool _isDescending;
        private string _isDescendingText;
        private string _currentSortItem;
        private string _currentLocation = string.Empty;
        /// <summary>
        /// When read while null, the CurrentGroup getter swaps in an ALL GROUPS entry with id -1.
        /// RefreshOfficerAutoComplete therefore gets a group id even before a group is chosen.
        /// </summary>
        private AutoCompleteObject _currentGroup;
        private AutoCompleteObject _currentOfficer;

        /// <summary>
        /// The picker opened by ExecuteAddCitationCommand and its handler are both kept so the
        /// handler can be unsubscribed before the next picker is wired.
        /// </summary>
        private AutoCompleteListPage _groupAutoComplete;
        private EventHandler<AutoCompleteObject> _groupSelectedCallback;

        public ObservableRangeCollection<CitationSearch> CitationList
        {
            get { return _citationList; }
            set
            {
                _citationList = value;
                RaisePropertyChanged(nameof(CitationList));
            }
        }

        public CitationFilters CurrentCitationFilters
        {
            get { return _currentCitationFilters; }
            set
            {
                if (_currentCitationFilters != value)
                {
                    _currentCitationFilters = value;
                    RaisePropertyChanged(nameof(CurrentCitationFilters));
                }
            }
        }

        /// <summary>
        /// Setting a row starts ExecuteSelectedCitationCommand and waits at most 100 ms for it; the
        /// opening work goes on after the wait returns. The selection is then cleared so the same
        /// row can be tapped again.
        /// </summary>
        public CitationSearch SelectedCitation
        {
            get { return _selectedCitation; }
            set
            {
                _selectedCitation = value;
                ExecuteSelectedCitationCommand(_selectedCitation).Wait(100);
                _selectedCitation = null;
                RaisePropertyChanged(nameof(SelectedCitation));
            }
        }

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

        public bool IsDescending
        {
            get { return _isDescending; }
            set
            {
                if (_isDescending != value)
                {
                    _isDescending = value;
                    RaisePropertyChanged(nameof(IsDescending));
                }
            }
        }

        public string IsDescendingText
        {
            get { return _isDescendingText; }
            set
            {
                if (_isDescendingText != value)
                {
                    _isDescendingText = value;
                    RaisePropertyChanged(nameof(IsDescendingText));
                }
            }
        }

        public string CurrentSortItem
        {
            get { return _currentSortItem; }
            set
            {
                _currentSortItem = value;
                RaisePropertyChanged(nameof(CurrentSortItem));
            }
        }

        public string CurrentLocation
        {
            get { return _currentLocation; }
            set
            {
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    RaisePropertyChanged(nameof(CurrentLocation));
                }
            }
        }

        public AutoCompleteObject CurrentGroup
        {
            get
            {
                if (_currentGroup == null)
                {
                    _currentGroup = new AutoCompleteObject("ALL GROUPS", -1);
                }
                return _currentGroup;
            }
            // Only LoadFilters and ExecuteGroupSelectedCommand assign this. If LoadFilters assigns
            // null because no GroupList entry matches, the next read yields a fresh ALL GROUPS
            // object.
            private set
            {
                if (_currentGroup != value)
                {
                    _currentGroup = value;
                    RaisePropertyChanged(nameof(CurrentGroup));
                }
            }
        }

        public AutoCompleteObject CurrentOfficer
        {
            get { return _currentOfficer; }
            // May become null when LoadFilters or ExecuteGroupSelectedCommand finds no matching
            // entry in OfficerList.
            private set
            {
                if (_currentOfficer != value)
                {
                    _currentOfficer = value;
                    RaisePropertyChanged(nameof(CurrentOfficer));
                }
            }
        }

        private bool _isLoading = false;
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

        /// <summary>
        /// _currentPage is the 1-based page sent in each server request. _hasRecordsToLoad turns
        /// false once a server search comes back empty, and ExecuteCloseCommand resets both fields
        /// for a new online search.
        /// </summary>
        private int _currentPage = 1;
        private bool _hasRecordsToLoad = true;
        /// <summary>
        /// Can-execute predicate for LoadNextPageCommand, so paging stops after an empty page until
        /// the next Apply.
        /// </summary>
        private bool HasRecordsToLoad()
        {
            return _hasRecordsToLoad;
        }

        /// <summary>
        /// Filled by SetFieldDefConfigs. Their Name values become sort labels, so they must be set
        /// before InitFilterCustomSortTextValues reads them.
        /// </summary>
        public MobileFieldConfig CitationNumberMobileFieldConfig { get; set; }
        public MobileFieldConfig ViolationMobileFieldConfig { get; set; }
        public MobileFieldConfig PlateNumberMobileFieldConfig { get; set; }


        /// <summary>
        /// Title built from the module name for citation reports. For example, a module name
        /// "Tickets" gives "Tickets Search", and a null name falls back to "Citation Search".
        /// </summary>
        public string CitationCustomModuleName
        {
            get
            {
                var nv = _userData.GetModuleName(ReportType.CitationReport);
                if (nv != null)
                {
                    return nv + " Search";
                }
                return "Citation Search";
            }
        }

        /// <summary>
        /// Set in InitData when exactly one group id exists; the ids and control names below switch
        /// on it.
        /// </summary>
        public bool IsSingleGroup { get; set; }

        public int SingleGroupId { get; set; }

        /// <summary>
        /// One group gives page id 3 and that group's id; otherwise the page id is 71 and the group
        /// id is -1.
        /// </summary>
        public int FieldDefPageId
        {
            get
            {
                int id = 71;
                if (IsSingleGroup)
                {
                    id = 3;
                }
                return id;
            }
        }

        public int FieldDefGroupId
        {
            get
            {
                int id = -1;
                if (IsSingleGroup)
                {
                    id = SingleGroupId;
                }

                return id;
            }
        }

        /// <summary>
        /// The group, location and officer control ids switch on IsSingleGroup the same way as the
        /// page and group ids above.
        /// </summary>
        public string GroupFieldDefControlId
        {
            get
            {
                string id = "ddGroupList";
                if (IsSingleGroup)
                {
                    id = "ddGroup";
                }

                return id;
            }
        }

        public string LocationFieldDefControlId
        {
            get
            {
                string id = "ddtLocation";
                if (IsSingleGroup)
                {
                    id = "Location1";
                }

                return id;
            }
        }

        public string OfficerFieldDefControlId
        {
            get
            {
                string id = "ddOfficerQuery";
                if (IsSingleGroup)
                {
                    id = "ddUserList";
                }

                return id;
            }
        }

        private bool _hasCreatePermission;
        /// <summary>
        /// Refreshed on every Init call, so a change in create rights shows when the page is
        /// initialised again.
        /// </summary>
        public bool HasCreatePermission
        {
            get
            {
                return _hasCreatePermission;
            }
            set
            {
                _hasCreatePermission = value;
                RaisePropertyChanged(nameof(HasCreatePermission));
            }
        }

        public ICommand AddCitationCommand { get; private set; }
        public ICommand ToggleFilterCommand { get; private set; }
        public ICommand IsDescendingCommand { get; private set; }
        public ICommand SortChangedCommand { get; private set; }
        public ICommand GroupSelectedCommand { get; private set; }
        public ICommand OfficerSelectedCommand { get; private set; }
        public ICommand LocationSelectedCommand { get; private set; }
        public ICommand LoadNextPageCommand { get; private set; }

        /// <summary>
        /// Holds the five sort labels in picker order; SetDefaultFilters picks its first entry on a
        /// reset.
        /// </summary>
        public ObservableRangeCollection<string> SortTextList { get; private set; } = new ObservableRangeCollection<string>();
        public ObservableRangeCollection<AutoCompleteObject> GroupList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> OfficerList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        /// <summary>
        /// Stores the services and wires each command. CloseCommand is inherited from the base
        /// model, and LoadNextPageCommand is the only command given a can-execute predicate.
        /// </summary>
        public CitationFilterListPageModel(ICitationData citationData, ILocationData locationData,
            IUserData userData, IUserPermissionData userPermissionData, IFieldDefFieldData fieldDefFieldData,
            IGroupData groupData)
        {
            _citationData = citationData;
            _locationData = locationData;
            _userData = userData;
            _userPermissionData = userPermissionData;
            _fieldDefFieldData = fieldDefFieldData;
            _groupData = groupData;

            AddCitationCommand = GetTapCommand(ExecuteAddCitationCommand);
            ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
            CloseCommand = GetTapCommand<string>(async e => await ExecuteCloseCommand(e));
            IsDescendingCommand = GetTapCommand(ExecuteIsDescendingCommand);
            SortChangedCommand = GetTapCommand(ExecuteSortChangedCommand);
            GroupSelectedCommand = GetTapCommand<AutoCompleteObject>(async e => await ExecuteGroupSelectedCommand(e));
            OfficerSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteOfficerSelectedCommand);
            LocationSelectedCommand = GetTapCommand<ITreeNode>(async e => await ExecuteLocationSelectedCommand(e));
            LoadNextPageCommand = GetTapCommandAsync(ExecuteLoadNextPageCommand, HasRecordsToLoad);
        }

        /// <summary>
        /// Lists and filters are built only on the first call, so filters chosen earlier survive a
        /// return to this page.
        /// </summary>
        public void Init()
        {
            if (CurrentCitationFilters == null)
            {
                InitData();
            }

            HasCreatePermission = SetHasCreatePermission();
        }

        /// <summary>
        /// The page number is bumped before the request, so the first call after an Apply fetches
        /// page 2. The IsLoading check drops calls that overlap a running load, and finally clears
        /// the flag on the UI thread after success or failure.
        /// </summary>
        public async Task ExecuteLoadNextPageCommand()
        {
            if (IsLoading)
            {
                return;
            }

            _currentPage += 1;
            IsLoading = true;

            try
            {
                await SetSearchResultsFromServer();
            }
            catch (Exception)
            {
                ErrorToastNotification("Error loading citations from server");
            }
            finally
            {
                RunOnUiThread(() =>
                {
                    IsLoading = false;
                });
            }
        }

        /// <summary>
        /// A value handed back from a pushed page re-runs the Apply search with the current
        /// filters; the value itself is not read.
        /// </summary>
        public override async void ReverseInit(object value)
        {
            await ExecuteCloseCommand("Apply");
        }

        /// <summary>
        /// Order matters here. IsSingleGroup must be known before anything reads it, and
        /// SetDefaultFilters must create CurrentCitationFilters before InitSortPicker writes labels
        /// into it. The officer list follows CurrentGroup, which is ALL GROUPS on the first run,
        /// and LoadFilters runs last so it can match the filters against the finished lists.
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

        /// <summary>
        /// SetFieldDefConfigs must run first because the custom labels read the configs' names. The
        /// picker order is report date, reference number, names, violation, then plate, and report
        /// date is the starting sort.
        /// </summary>
        private void InitSortPicker()
        {
            SetFieldDefConfigs();
            InitFilterCustomSortTextValues();

            SortTextList.Clear();
            SortTextList.Add(CurrentCitationFilters.SortTextReportDate);
            SortTextList.Add(CurrentCitationFilters.SortTextReferenceNumber);
            SortTextList.Add(CurrentCitationFilters.SortTextContacts);
            SortTextList.Add(CurrentCitationFilters.SortTextViolation);
            SortTextList.Add(CurrentCitationFilters.SortTextVehiclePlate);
            CurrentCitationFilters.SortByText = CurrentCitationFilters.SortTextReportDate;
        }

        /// <summary>
        /// ALL GROUPS (-1) stays at the top, with the real groups after it sorted by name. Each
        /// group needs an Id value because of the .Value call.
        /// </summary>
        private void InitGroupAutoComplete()
        {
            GroupList.Clear();
            GroupList.Add(new AutoCompleteObject("ALL GROUPS", -1));
            GroupList.AddRange(_groupData.GetAllGroups()
                .Select(g => new AutoCompleteObject(g.Name, g.Id.Value))
                .OrderBy(x => x.AutoCompleteObjectText)
                .ToList());
        }

        /// <summary>
        /// Offline, the list holds only the logged-in user as "Last, First" with their id, or stays
        /// empty if no person record is found. Online, it starts with ALL OFFICERS (-1), followed
        /// by the officers of CurrentGroup that the user's permissions expose, sorted by name. A
        /// missing user id is passed as -1.
        /// </summary>
        private void RefreshOfficerAutoComplete()
        {
            OfficerList.Clear();

            if (OfflineManager.IsOfflineMode)
            {
                Person loggedUser = _userData.GetPersonByUserId(ZenmerelMobileSession.LoggedInUser.Id);
                if (loggedUser == null)
                {
                    return;
                }
                string fullName = loggedUser.LastName + ", " + loggedUser.FirstName;
                OfficerList.Add(new AutoCompleteObject(fullName, ZenmerelMobileSession.LoggedInUser.Id.Value));
            }
            else
            {
                OfficerList.Add(new AutoCompleteObject("ALL OFFICERS", -1));
                OfficerList.AddRange(_userData.GetGroupMemberOfficerIdAndNameListByUserPermissions(ZenmerelMobileSession.LoggedInUser.Id ?? -1, CurrentGroup.AutoCompleteObjectId)
                .Select(g => new AutoCompleteObject(g.Value, g.Key))
                .OrderBy(x => x.AutoCompleteObjectText)
                .ToList());
            }
        }

        /// <summary>
        /// Defaults cover today's calendar day, from 00:00:00 to 23:59:59, for the current user
        /// across all groups and locations, in descending order. On the first run SortTextList is
        /// still empty, so InitSortPicker sets the sort text later. On a reset, the labels are
        /// rebuilt and the first picker entry is chosen.
        /// </summary>
        private void SetDefaultFilters()
        {
            CurrentCitationFilters = new CitationFilters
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

            if (SortTextList != null && SortTextList.Count > 0)
            {
                InitFilterCustomSortTextValues();
                CurrentCitationFilters.SortByText = SortTextList[0];
            }
        }

        /// <summary>
        /// SortCitationList compares SortByText with these labels, so they must equal the strings
        /// put into SortTextList. Three labels come from field configs and two are fixed text. The
        /// sort is also reset to report date here.
        /// </summary>
        private void InitFilterCustomSortTextValues()
        {
            CurrentCitationFilters.SortTextReferenceNumber = CitationNumberMobileFieldConfig.Name;
            CurrentCitationFilters.SortTextReportDate = "Report Date";
            CurrentCitationFilters.SortTextContacts = "Names";
            CurrentCitationFilters.SortTextViolation = ViolationMobileFieldConfig.Name;
            CurrentCitationFilters.SortTextVehiclePlate = PlateNumberMobileFieldConfig.Name;
            CurrentCitationFilters.SortByText = CurrentCitationFilters.SortTextReportDate;
        }

        /// <summary>
        /// A null model is ignored, which covers the setter being cleared. Both an exception and an
        /// empty detail record become a single generic message, shown after the loading overlay
        /// closes.
        /// </summary>
        public async Task ExecuteSelectedCitationCommand(CitationSearch model)
        {
            if (model == null)
            {
                return;
            }

            await DisplayLoadingAsync("Loading...");

            var errMsg = string.Empty;
            
            try
            {
                errMsg = await SelectAndPushToCitationTabbedPage(model.CitationId);
            }
            catch (Exception)
            {
                errMsg = "Unable to open. Please contact your administrator.";
            }

            DismissLoading();
            if (!string.IsNullOrEmpty(errMsg))
            {
                await AlertNotificationAsync(Common.Mobile.Resources.NotificationResources.ErrorTitle, errMsg);
            }
        }

        /// <summary>
        /// Only citation-module groups where the user's role has IsCreator are offered; a group
        /// without an id is looked up as -1. Picking one creates a new citation for the current
        /// user in that group and pushes the tabbed page with it.
        /// </summary>
        public void ExecuteAddCitationCommand()
        {
            // Detach the earlier handler so it no longer receives selections from the earlier
            // picker.
            if (_groupAutoComplete != null && _groupSelectedCallback != null)
            {
                _groupAutoComplete.SelectItemInListEvent -= _groupSelectedCallback;
            }

            var groupIdsWithPermission = _groupData.GetAllGroupsForModule((int)ZenmerelModuleType.Citation)
                .Where(x => _userPermissionData.GetUserRolePermission(ZenmerelModuleType.Citation, x.Id ?? -1)?.IsCreator ?? false)
                .OrderBy(x => x.Name)
                .Select(x => new AutoCompleteObject(x.Name, x.Id.Value)).ToList();

            
            // No creatable group means no picker; the alert is shown and nothing else happens.
            if (groupIdsWithPermission.Count < 1)
            {
                DisplayAlert("Permissions:", "You do not have the appropriate permissions to do this", "Ok");
                return;
            }

            _groupSelectedCallback = async (s, e) =>
            {
                await DisplayLoadingAsync("Loading...");
                var citation = _citationData.NewCitation(CurrentUserId, e.AutoCompleteObjectId);
                await PushPageModelAsync<CitationTabbedPageModel>(citation);
                DismissLoading();
            };

            _groupAutoComplete = new AutoCompleteListPage(groupIdsWithPermission, false);
            _groupAutoComplete.SelectItemInListEvent += _groupSelectedCallback;
            _groupAutoComplete.Open();
        }

        /// <summary>
        /// Only "Apply" runs a search; any other argument just closes the panel. An online Apply
        /// starts over: it empties the list, re-enables paging and asks for page 1. Offline, the
        /// whole filtered sync-table result is read in one step.
        /// </summary>
        public async Task ExecuteCloseCommand(string args)
        {
            if (args == "Apply")
            {
                TrackEvent("Citation Search Filters Applied");
                DisplayLoading("Loading...");

                try
                {
                    if (OfflineManager.IsOfflineMode)
                    {
                        await SetSearchResultsFromOfflineSyncTable();
                    }
                    else
                    {
                        CitationList.Clear();
                        _hasRecordsToLoad = true;
                        _currentPage = 1;
                        await SetSearchResultsFromServer();
                    }
                }
                catch (Exception)
                {
                    ErrorToastNotification("Error loading citations from server");
                }
                finally
                {
                    DismissLoading();
                }
            }
            // Runs whether the search ran, failed or was skipped, so the panel always closes and
            // the button reads "Filter".
            RunOnUiThread(() =>
            {
                FilterAction = "Filter";
                IsFilterVisible = false;
            });
        }

        /// <summary>
        /// While the panel is hidden, the button reopens it and shows the current filters
        /// unchanged. While the panel is visible, the button acts as Reset and restores the
        /// defaults.
        /// </summary>
        public void ExecuteToggleFilterCommand()
        {
            if (!IsFilterVisible)
            {
                FilterAction = "Reset";
                IsFilterVisible = true;
                LoadFilters();
                return;
            }

            SetDefaultFilters();
            LoadFilters();
            // The officer list is rebuilt after the reset so it follows CurrentGroup, and the
            // officer is matched again in the rebuilt list.
            RefreshOfficerAutoComplete();
            CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentCitationFilters.OfficerId);
        }

        /// <summary>
        /// Keeps the bound flag, the filters and the label in step. The list is not re-sorted until
        /// the next search.
        /// </summary>
        public void ExecuteIsDescendingCommand()
        {
            if (IsDescending)
            {
                IsDescending = false;
                CurrentCitationFilters.IsDescending = false;
                IsDescendingText = "Ascending";
            }
            else
            {
                IsDescending = true;
                CurrentCitationFilters.IsDescending = true;
                IsDescendingText = "Descending";
            }
        }

        /// <summary>
        /// Copies the picker choice into the filters; the new order applies on the next search.
        /// </summary>
        public void ExecuteSortChangedCommand()
        {
            CurrentCitationFilters.SortByText = CurrentSortItem;
        }

        /// <summary>
        /// selectedItem must be non-null. Its id goes straight into the filters, and -1 means all
        /// groups because SetupRequestObject sends only positive group ids.
        /// </summary>
        public async Task ExecuteGroupSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading(LabelResources.Loading);
            try
            {
                CurrentGroup = selectedItem;
                CurrentCitationFilters.GroupId = selectedItem.AutoCompleteObjectId;

                // Officer list refresh and resets run on the UI thread; the officer selection
                // falls back to the current user, or null if they are not in the new group, and
                // the location is cleared since it may not belong to the group.
                await RunOnUiThreadAsync(() =>
                {
                    RefreshOfficerAutoComplete();
                    CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == _userData.GetUser().Id);
                    CurrentCitationFilters.OfficerId = CurrentOfficer?.AutoCompleteObjectId ?? -1;
                    CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
                    CurrentCitationFilters.LocationId = AutoCompleteObject.Default.AutoCompleteObjectId;
                });
            }
            finally
            {
                DismissLoading();
            }
        }

        /// <summary>
        /// Stores the chosen officer id; -1 from ALL OFFICERS means no officer restriction in the
        /// request.
        /// </summary>
        public void ExecuteOfficerSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            CurrentOfficer = selectedItem;
            CurrentCitationFilters.OfficerId = selectedItem.AutoCompleteObjectId;
            DismissLoading();
        }

        /// <summary>
        /// Shows the node's FullString and stores its Id, which must have a value, as the location
        /// filter.
        /// </summary>
        public async Task ExecuteLocationSelectedCommand(ITreeNode e)
        {
            await Task.Run(() =>
            {
                CurrentLocation = e.FullString;
                CurrentCitationFilters.LocationId = e.Id.Value;
            });
        }

        /// <summary>
        /// Online, the citation and its data are pulled into the local sync tables first, so both
        /// modes then read the details from the same local store. A missing result or Report
        /// returns the error text instead of navigating; an empty return means the page was pushed.
        /// </summary>
        private async Task<string> SelectAndPushToCitationTabbedPage(int citationId)
        {
            var errMsg = string.Empty;
            if (!OfflineManager.IsOfflineMode)
            {
                await _citationData.PullSingleCitationAndData(citationId, true);
            }

            var citationDetailsDTO = await Task<Citation>.Run(() => _citationData.RetrieveCitationDetailsFromSyncTables(citationId));
            if (citationDetailsDTO != null && citationDetailsDTO.Report != null)
            {
                await PushPageModelAsync<CitationTabbedPageModel>(citationDetailsDTO);
            }
            else
            {
                errMsg = "Unable to open. Please contact your administrator.";
            }

            return errMsg;
        }

        /// <summary>
        /// Sorts in place by matching SortByText to one of the five labels. For example, "Report
        /// Date" with descending set orders rows by CitationDateTime, newest first. A SortByText
        /// that matches no label leaves the order unchanged. Because server pages are appended and
        /// the whole list is then re-sorted, new rows merge into the order instead of landing at
        /// the end.
        /// </summary>
        private void SortCitationList()
        {
            if (CurrentCitationFilters.IsDescending)
            {
                if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextReferenceNumber))
                {
                    CitationList.ReplaceRange(CitationList.OrderByDescending(d => d.CitationNumber).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextReportDate))
                {
                    CitationList.ReplaceRange(CitationList.OrderByDescending(d => d.CitationDateTime).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextContacts))
                {
                    CitationList.ReplaceRange(CitationList.OrderByDescending(d => d.ContactsText).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextViolation))
                {
                    CitationList.ReplaceRange(CitationList.OrderByDescending(d => d.ViolationText).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextVehiclePlate))
                {
                    CitationList.ReplaceRange(CitationList.OrderByDescending(d => d.PlateNumberText).ToList());
                }
            }
            else
            {
                if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextReferenceNumber))
                {
                    CitationList.ReplaceRange(CitationList.OrderBy(d => d.CitationNumber).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextReportDate))
                {
                    CitationList.ReplaceRange(CitationList.OrderBy(d => d.CitationDateTime).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextContacts))
                {
                    CitationList.ReplaceRange(CitationList.OrderBy(d => d.ContactsText).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextViolation))
                {
                    CitationList.ReplaceRange(CitationList.OrderBy(d => d.ViolationText).ToList());
                }
                else if (CurrentCitationFilters.SortByText.Equals(CurrentCitationFilters.SortTextVehiclePlate))
                {
                    CitationList.ReplaceRange(CitationList.OrderBy(d => d.PlateNumberText).ToList());
                }
            }
        }

        /// <summary>
        /// Group, officer and sort item are looked up in their lists and become null when nothing
        /// matches; the group then reads back as ALL GROUPS. A positive LocationId is turned into
        /// its full path through the location cache; otherwise the default placeholder text is
        /// shown.
        /// </summary>
        private void LoadFilters()
        {
            IsDescending = CurrentCitationFilters.IsDescending;
            IsDescendingText = CurrentCitationFilters.IsDescending ? "Descending" : "Ascending";
            CurrentSortItem = SortTextList.FirstOrDefault(x => x == CurrentCitationFilters.SortByText);
            CurrentGroup = GroupList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentCitationFilters.GroupId);
            CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentCitationFilters.OfficerId);

            if (CurrentCitationFilters.LocationId > 0)
            {
                var lCacheCT = _locationData.GetLocationCacheById((int)CurrentCitationFilters.LocationId);
                CurrentLocation = lCacheCT.FullString;
            }
            else
            {
                CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
            }
        }

        /// <summary>
        /// Appends the rows of the current page that the user may view. A null or empty result
        /// marks paging as finished and shows a toast. Filtering happens after paging, so a page
        /// may add fewer than 30 rows, or none, while later pages still hold data.
        /// </summary>
        private async Task SetSearchResultsFromServer()
        {
            var request = SetupRequestObject();
            var result = await _citationData.GetOnlineCitationSearchResultsByFilters(request);
            
            if (result == null || result.Results.Count == 0)
            {
                InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoNoMoreRecordsAvailable);
                _hasRecordsToLoad = false;
                return;
            }

            // Read once and reused for every row's visibility check.
            var currentUser = _userData.GetUser();

            foreach (var c in result.Results)
            {
                if (CheckIfUserCanViewOtherOfficers(c.GroupId, c.IssuingOfficerId, currentUser))
                {
                    CitationList.Add(c);
                }
            }

            if (CitationList.Count > 0)
            {
                SortCitationList();
            }
        }

        /// <summary>
        /// Builds a new collection and swaps it in through the setter, so the binding sees one
        /// replacement. A report whose GroupId is null is checked as group -1.
        /// </summary>
        private async Task SetSearchResultsFromOfflineSyncTable()
        {
            var request = SetupRequestObject();
            var results = await _citationData.GetOfflineCitationSearchResultsByFilters(request);
            var currentUser = _userData.GetUser();
            var newList = new ObservableRangeCollection<CitationSearch>();
            
            if (results.Count > 0)
            {
                foreach (var c in results)
                {
                    if (CheckIfUserCanViewOtherOfficers(c.Report.GroupId ?? -1, c.IssuingOfficerId, currentUser))
                    {
                        newList.Add(c.ToCitationSearchModel());
                    }
                }
            }

            CitationList = newList;

            if (CitationList.Count > 0)
            {
                SortCitationList();
            }
        }

        /// <summary>
        /// A reference number overrides every other filter: only it, paging and the deleted flag
        /// are sent. Otherwise group, dates, location and officer go out, and non-positive ids mean
        /// no restriction. For example, OfficerId 12 sets both SearchOfficerId and currentUserId to
        /// 12, while OfficerId -1 or null sends currentUserId -1 and leaves SearchOfficerId unset.
        /// </summary>
        private CitationRequest SetupRequestObject()
        {
            var request = new CitationRequest()
            {
                IsForMobileSearch = true,
                IncludeDeletedInSearchResults = CurrentCitationFilters.IncludeDeleted,
                RecordMax = 30,
                Page = _currentPage
            };

            if (!string.IsNullOrEmpty(CurrentCitationFilters.ReferenceNumber))
            {
                request.ReferenceNumber = CurrentCitationFilters.ReferenceNumber;
            }
            else
            {
                request.GroupId = CurrentCitationFilters.GroupId > 0 ? CurrentCitationFilters.GroupId : -1;
                request.Start = CurrentCitationFilters.StartDateTime;
                request.End = CurrentCitationFilters.EndDateTime;

                if (CurrentCitationFilters.LocationId > 0) { request.LocationId = CurrentCitationFilters.LocationId; }
                if (CurrentCitationFilters.OfficerId != null && CurrentCitationFilters.OfficerId > 0)
                {
                    request.SearchOfficerId = (int)CurrentCitationFilters.OfficerId;
                    request.currentUserId = (int)CurrentCitationFilters.OfficerId;
                }
                else
                {
                    request.currentUserId = -1;
                }
            }
            return request;
        }

        /// <summary>
        /// A row is visible when the user's citation role in that group has IsReader, or when the
        /// user issued it. For example, a non-reader sees a row only if issuingOfficerId equals
        /// their id, and a null currentUser hides it.
        /// </summary>
        public bool CheckIfUserCanViewOtherOfficers(int groupId, int issuingOfficerId, User currentUser)
        {
            var userPermissions = GetUserPermissions(groupId);
            if (userPermissions != null && userPermissions.IsReader)
            {
                return true;
            }
            if (currentUser != null && issuingOfficerId == currentUser.Id)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Can return null; CheckIfUserCanViewOtherOfficers treats null as no reader right.
        /// </summary>
        private Permission GetUserPermissions(int groupId)
        {
            return _userPermissionData.GetUserRolePermission(ZenmerelModuleType.Citation, groupId);
        }

        /// <summary>
        /// True when any of the user's groups grants citation create rights; Init stores the result
        /// in HasCreatePermission.
        /// </summary>
        private bool SetHasCreatePermission()
        {
            return _userPermissionData.UserBelongsToAGroupWithCreatePermission(ZenmerelModuleType.Citation);
        }

        /// <summary>
        /// With exactly one group, the configs are read for that group's id; otherwise group -1 is
        /// used. Each lookup falls back to a default config named after the field when the cache
        /// has none.
        /// </summary>
        private void SetFieldDefConfigs()
        {
            int groupId = -1;
            bool isSetGroupCitationNumberConfig = _groupData.GetAllGroupIds().Count == 1;

            if (isSetGroupCitationNumberConfig)
            {
                groupId = _groupData.GetAllGroupIds()[0];
                CitationNumberMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCitationNumber", 3, groupId) ?? MobileFieldConfig.DefaultConfig("Citation Number");
                ViolationMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("attViolation", 3, groupId) ?? MobileFieldConfig.DefaultConfig("Violation");
                PlateNumberMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPlate", 17, groupId) ?? MobileFieldConfig.DefaultConfig("Plate Number");
            }
            else
            {
                CitationNumberMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCitationNumber", 71, groupId) ?? MobileFieldConfig.DefaultConfig("Citation Number");
                ViolationMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("attViolation", 71, groupId) ?? MobileFieldConfig.DefaultConfig("Violation");
                PlateNumberMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPlate", 75, groupId) ?? MobileFieldConfig.DefaultConfig("Plate Number");
            }
        }
    }
}
