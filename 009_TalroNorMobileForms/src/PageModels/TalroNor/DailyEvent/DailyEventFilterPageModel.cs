/*
 * Backs a modal filter page for daily events. Init takes a DailyEventFilters object, InitData
 * fills the sort, group, officer and activity type lists, and LoadFilters copies the filter values
 * into the bound selection properties. Each command writes the user's choice both to a bound
 * property and to CurrentFilters, so the two stay in step. Officer and activity type lists depend
 * on CurrentGroupId and are rebuilt whenever the group changes or the filters are reset. The close
 * command pops the modal, returning CurrentFilters only for "Apply".
 */
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using System;
using TELRETIA.Dto.Interface;
using System.Linq;
using System.Windows.Input;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Resources;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    public class DailyEventFilterPageModel : TalroNorBasePageModel
    {
        #region Commands

        public ICommand ResetCommand { get; private set; }
        public ICommand IsDescendingCommand { get; private set; }
        public ICommand SortChangedCommand { get; private set; }
        public ICommand GroupSelectedCommand { get; private set; }
        public ICommand OfficerSelectedCommand { get; private set; }
        public ICommand ActivityTypeSelectedCommand { get; private set; }
        public ICommand LocationSelectedCommand { get; private set; }

        #endregion Commands

        #region Data Services

        private readonly IGroupData _groupData;
        private readonly IUserData _userData;
        private readonly IDictionaryData _dictionaryData;
        private readonly ILocationData _locationData;

        #endregion

        #region General

        /// <summary>
        /// Mirrors CurrentFilters.IsDescending for binding; ExecuteIsDescendingCommand and
        /// LoadFilters always set it together with the filter value and IsDescendingText.
        /// </summary>
        private bool _isDescending = false;

        public bool IsDescending { get { return _isDescending; } set { if (_isDescending != value) { _isDescending = value; RaisePropertyChanged(); } } }

        private string _isDescendingText;

        public string IsDescendingText { get { return _isDescendingText; } set { if (_isDescendingText != value) { _isDescendingText = value; RaisePropertyChanged(); } } }

        /// <summary>
        /// Holds the filters being edited. Commands change this object in place, so until
        /// ExecuteResetCommand swaps in a new instance, edits land on the same object that was
        /// passed to Init.
        /// </summary>
        private DailyEventFilters _currentFilters = null;

        public DailyEventFilters CurrentFilters { get { return _currentFilters; } set { if (_currentFilters != value) { _currentFilters = value; RaisePropertyChanged(); } } }

        private string _currentSortItem = null;

        /// <summary>
        /// Unlike the other properties, this setter raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public string CurrentSortItem { get { return _currentSortItem; } set { _currentSortItem = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Entries here must match DailyEventFilters.SortByText exactly, because LoadFilters
        /// selects the current item by string equality.
        /// </summary>
        public ObservableRangeCollection<string> SortTextList { get; private set; } = new ObservableRangeCollection<string>();

        /// <summary>
        /// -1 is the id of the ALL GROUPS entry and the value reset uses; officer and activity type
        /// lists are queried for whatever id this holds.
        /// </summary>
        private int _currentGroupId = -1;

        public int CurrentGroupId { get { return _currentGroupId; } set { if (_currentGroupId != value) { _currentGroupId = value; RaisePropertyChanged(); } } }

        private AutoCompleteObject _currentGroup = null;

        public AutoCompleteObject CurrentGroup { get { return _currentGroup; } private set { if (_currentGroup != value) { _currentGroup = value; RaisePropertyChanged(); } } }

        public ObservableRangeCollection<AutoCompleteObject> GroupList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        private AutoCompleteObject _currentOfficer = null;
        public AutoCompleteObject CurrentOfficer { get { return _currentOfficer; } private set { if (_currentOfficer != value) { _currentOfficer = value; RaisePropertyChanged(); } } }

        public ObservableRangeCollection<AutoCompleteObject> OfficerList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        private AutoCompleteObject _currentActivityType = null;

        public AutoCompleteObject CurrentActivityType
        {
            get { return _currentActivityType; }
            private set
            {
                if (_currentActivityType != value)
                {
                    _currentActivityType = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ObservableRangeCollection<AutoCompleteObject> ActivityTypeList { get; private set; } =
            new ObservableRangeCollection<AutoCompleteObject>();

        private string _currentLocation = string.Empty;
        public string CurrentLocation { get { return _currentLocation; } set { if (_currentLocation != value) { _currentLocation = value; RaisePropertyChanged(); } } }

        #endregion

        #region Constructor

        public DailyEventFilterPageModel(IGroupData groupData, IUserData userData, IDictionaryData dictionaryData, ILocationData locationData)
        {
            _groupData = groupData;
            _userData = userData;
            _dictionaryData = dictionaryData;
            _locationData = locationData;
            // CloseCommand is inherited rather than declared here; its string argument selects the
            // Cancel or Apply branch in ExecuteCloseCommand.
            CloseCommand = this.GetTapCommand<string>(ExecuteCloseCommand);
            ResetCommand = this.GetTapCommand(ExecuteResetCommand);
            IsDescendingCommand = this.GetTapCommand(ExecuteIsDescendingCommand);
            SortChangedCommand = this.GetTapCommand(ExecuteSortChangedCommand);
            // The group and location handlers are async, so they are wrapped in lambdas that await
            // them.
            GroupSelectedCommand = this.GetTapCommand<AutoCompleteObject>(async (e) => await ExecuteGroupSelectedCommand(e));
            OfficerSelectedCommand = this.GetTapCommand<AutoCompleteObject>(ExecuteOfficerSelectedCommand);
            ActivityTypeSelectedCommand = this.GetTapCommand<AutoCompleteObject>(ExecuteActivityTypeSelectedCommand);
            LocationSelectedCommand = this.GetTapCommand<ITreeNode>(async (e) => await ExecuteLocationSelectedCommand(e));
        }

        #endregion

        #region Init

        /// <summary>
        /// Must run before any command, because InitData and every handler read CurrentFilters; a
        /// null argument fails on the first access.
        /// </summary>
        public void Init(DailyEventFilters filters)
        {
            CurrentFilters = filters;
            InitData();

        }

        /// <summary>
        /// Order matters: CurrentGroupId is taken from the filters before the officer and activity
        /// type lists are queried, and LoadFilters runs last so its lookups search the filled
        /// lists.
        /// </summary>
        public void InitData()
        {
            InitSortPicker();
            InitGroupAutoComplete();
            CurrentGroupId = CurrentFilters.GroupId;
            RefreshOfficerAutoComplete();
            RefreshActivityTypeAutoComplete();
            LoadFilters();
        }

        private void InitSortPicker()
        {
            SortTextList.Clear();
            SortTextList.Add("Start Date");
            SortTextList.Add("End Date");
            SortTextList.Add("Activity Type");
            SortTextList.Add("Officer");
            SortTextList.Add("Location");
        }

        private void InitGroupAutoComplete()
        {
            GroupList.Clear();

            // The -1 placeholder is added before the sorted range, so it stays on top; sorting
            // applies only to the fetched groups.
            GroupList.Add(new AutoCompleteObject("ALL GROUPS", -1, ""));

            GroupList.AddRange(_groupData.GetAllGroupsForModule(100).Select(g => new AutoCompleteObject(g.Name, g.Id.Value, "")).OrderBy(x => x.AutoCompleteObjectText).ToList());
        }

        private void RefreshOfficerAutoComplete()
        {
            OfficerList.Clear();

            // Offline, the list holds only the logged-in user, shown as "LastName, FirstName",
            // with no ALL OFFICERS entry, so an officer id of -1 finds no match here.
            if (OfflineManager.IsOfflineMode)
            {
                string lastNameFirstName = ZenmerelMobileSession.LoggedInUser.Person.LastName + ", " + ZenmerelMobileSession.LoggedInUser.Person.FirstName;
                OfficerList.Add(new AutoCompleteObject(lastNameFirstName, ZenmerelMobileSession.LoggedInUser.Id.Value, ""));
            }
            else
            {
                OfficerList.Add(new AutoCompleteObject("ALL OFFICERS", -1, ""));

                // Officers are fetched for the current user (or -1 if the user has no id) within
                // CurrentGroupId; each pair's Key becomes the id and its Value the display text,
                // sorted by text.
                OfficerList.AddRange(_userData.GetGroupMemberOfficerIdAndNameListByUserPermissions(ZenmerelMobileSession.LoggedInUser.Id ?? -1, CurrentGroupId).Select(g => new AutoCompleteObject(g.Value, g.Key, "")).OrderBy(x => x.AutoCompleteObjectText).ToList());
            }
        }

        private void RefreshActivityTypeAutoComplete()
        {
            ActivityTypeList.Clear();

            ActivityTypeList.Add(new AutoCompleteObject("ALL ACTIVITY TYPES", -1, ""));

            // Activity types come from the dictionary cache for the current group, sorted by text
            // after the -1 entry.
            ActivityTypeList.AddRange(_dictionaryData.GetDictionariesCache(CurrentGroupId, "ActivityType", false).Select(g => new AutoCompleteObject(g.Value, g.Id, "")).OrderBy(x => x.AutoCompleteObjectText).ToList());
        }

        #endregion

        #region Command Executions

        /// <summary>
        /// Any argument other than "Cancel" or "Apply" does nothing and leaves the modal open.
        /// </summary>
        public void ExecuteCloseCommand(string args)
        {
            if (args == "Cancel")
                PopModalPageModel();
            else if (args == "Apply")
            {
                Analytics.TrackEvent("Daily Event Search Filters Applied");
                PopModalPageModel(CurrentFilters);
            }
        }

        private void ExecuteResetCommand()
        {
            DisplayLoading("Loading...");

            // Defaults cover today only: with Today at 00:00, EndDateTime is one day later minus
            // one second, 23:59:59 the same day. The officer defaults to the current user; group,
            // activity type and location use -1.
            CurrentFilters = new DailyEventFilters()
            {
                StartDateTime = DateTime.Today,
                EndDateTime = DateTime.Today.AddDays(1).AddSeconds(-1),
                GroupId = -1,
                OfficerId = ZenmerelMobileSession.CurrentUserId,
                ActivityTypeId = -1,
                LocationId = -1,
                IsDescending = true,
                SortByText = "Start Date",
                IncludeDeleted = false
            };
            // The lists are rebuilt for the reset group first, so officer and activity type
            // lookups in LoadFilters match the refreshed lists.
            CurrentGroupId = CurrentFilters.GroupId;
            RefreshOfficerAutoComplete();
            RefreshActivityTypeAutoComplete();

            // LoadFilters then maps the defaults onto the bound properties; CurrentOfficer ends up
            // null if the current user is not in the refreshed list.
            LoadFilters();

            DismissLoading();
        }

        private void ExecuteIsDescendingCommand()
        {
            // Flips the bound flag, the filter value and the label together, so the text always
            // names the new direction.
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

        public void ExecuteSortChangedCommand()
        {
            // CurrentSortItem is set by the picker binding; this copies the chosen text into the
            // filters.
            CurrentFilters.SortByText = CurrentSortItem;
        }

        public async Task ExecuteGroupSelectedCommand(AutoCompleteObject selectedItem)
        {
            // The try/finally dismisses the loading indicator even if a data lookup throws.
            try
            {
                DisplayLoading(LabelResources.Loading);
                CurrentGroup = selectedItem;
                CurrentFilters.GroupId = selectedItem.AutoCompleteObjectId;
                CurrentGroupId = selectedItem.AutoCompleteObjectId;
                // The list refresh runs on the UI thread, since the lists are bound. Officers and
                // activity types depend on CurrentGroupId, which must be set before this block.
                {
                    RefreshActivityTypeAutoComplete();
                    RefreshOfficerAutoComplete();

                    // After a group change, activity type falls back to the first entry, the -1
                    // ALL ACTIVITY TYPES item. The officer falls back to the current user if that
                    // user is in the new list; otherwise it becomes null and OfficerId becomes -1.
                    CurrentActivityType = ActivityTypeList.First();
                    CurrentFilters.ActivityTypeId = CurrentActivityType.AutoCompleteObjectId;
                    CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == _userData.GetUser().Id);
                    CurrentFilters.OfficerId = CurrentOfficer?.AutoCompleteObjectId ?? -1;

                    // Location is cleared to the default object's text and id, matching the other
                    // selections that were reset for the new group.
                    CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
                    CurrentFilters.LocationId = AutoCompleteObject.Default.AutoCompleteObjectId;
                }
            }
            finally
            {
                DismissLoading();
            }
        }

        public void ExecuteOfficerSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            CurrentOfficer = selectedItem;
            // Both the bound selection and the filter id are updated, so LoadFilters and Apply see
            // the same officer.
            CurrentFilters.OfficerId = selectedItem.AutoCompleteObjectId;
            DismissLoading();
        }

        public void ExecuteActivityTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            CurrentActivityType = selectedItem;
            CurrentFilters.ActivityTypeId = selectedItem.AutoCompleteObjectId;
        }

        public async Task ExecuteLocationSelectedCommand(ITreeNode e)
        {
            // The two assignments run inside Task.Run and are awaited, so the command finishes
            // only after both are set; e.Id is nullable and Value throws if it has none.
            await Task.Run(() =>
            {
                CurrentLocation = e.FullString;
                CurrentFilters.LocationId = e.Id.Value;
            });

        }



        /// <summary>
        /// Copies CurrentFilters into the bound properties. The officer, group and activity type
        /// lookups match against whatever lists are loaded at call time, so an id missing from the
        /// list yields null. Reset therefore rebuilds the officer and activity type lists for the
        /// new group before loading filters.
        /// </summary>
        private void LoadFilters()
        {
            // Direction, label and sort item are restored first; CurrentSortItem becomes null when
            // SortByText is not one of the five picker strings.
            IsDescending = CurrentFilters.IsDescending;
            IsDescendingText = CurrentFilters.IsDescending ? "Descending" : "Ascending";
            CurrentSortItem = SortTextList.FirstOrDefault(x => x == CurrentFilters.SortByText);
            CurrentGroupId = CurrentFilters.GroupId;
            // Each lookup returns null when the id is not in the list loaded at that moment; for
            // example, a GroupId of -1 matches the ALL GROUPS entry.
            CurrentGroup = GroupList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentFilters.GroupId);
            CurrentOfficer = OfficerList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentFilters.OfficerId);
            CurrentActivityType = ActivityTypeList.FirstOrDefault(x => x.AutoCompleteObjectId == CurrentFilters.ActivityTypeId);

            // Only positive ids are looked up in the location cache; 0 and -1 both fall back to
            // the default object's text.
            if (CurrentFilters.LocationId > 0)
            {
                var locationItem = _locationData.GetLocationCacheById(CurrentFilters.LocationId);

                CurrentLocation = locationItem.FullString;
            }
            else
            {
                CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
            }
        }

        #endregion

    }
}
