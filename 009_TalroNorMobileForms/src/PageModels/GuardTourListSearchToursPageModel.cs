/*
 * Narrows the cached tours of the base tab by four choices: group, area/beat/sector, status and
 * assigned officer. Init fills the four choice lists, each headed by an entry whose id is All. It
 * then resets the choices to those heads and snapshots them as the applied filters before the
 * first refresh. Picking on the panel only changes the Current* properties. Apply copies them into
 * _appliedFilters and refreshes the list, while Cancel copies the snapshot back. The
 * area/beat/sector list depends on the chosen group, so every path that sets the group reloads
 * that list before it picks an area/beat/sector.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Every cached tour, narrowed by group, area/beat/sector, status and assigned officer. The
    /// choices made on the filter panel apply only on Apply; Cancel puts back the applied ones.
    /// </summary>
    public class GuardTourListSearchToursPageModel : GuardTourListTabPageModelBase
    {
        /// <summary>
        /// Id of the leading "ALL ..." entry in every choice list; a filter whose id equals it lets
        /// every tour through on that criterion.
        /// </summary>
        private const int All = -1;

        private readonly IGroupData _groupData;
        private readonly AreaBeatSectorData _areaBeatSectorData;
        private readonly IGuardTourOfficerData _guardTourOfficerData;
        private bool _isFilterVisible;
        /// <summary>
        /// Text of the toggle button: "Filter" while the panel is closed, "Reset" while it is open,
        /// switched by ExecuteToggleFilterCommand and CloseFilter.
        /// </summary>
        private string _filterAction = "Filter";
        private AutoCompleteObject _currentGroup;
        private AutoCompleteObject _currentAreaBeatSector;
        private AutoCompleteObject _currentStatus;
        private AutoCompleteObject _currentOfficer;
        /// <summary>
        /// Snapshot of the four choices in the fixed order group, area/beat/sector, status,
        /// officer. Filter and ExecuteCancelCommand read it by position, so CurrentFilters must
        /// keep that order. It stays null until Init takes the first snapshot.
        /// </summary>
        private AutoCompleteObject[] _appliedFilters;

        public string AreaBeatSectionLabel => "Area/Beat/Sector: ";

        public bool IsFilterVisible
        {
            get => _isFilterVisible;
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
            get => _filterAction;
            set
            {
                if (_filterAction != value)
                {
                    _filterAction = value;
                    RaisePropertyChanged(nameof(FilterAction));
                }
            }
        }

        public AutoCompleteObject CurrentGroup
        {
            get => _currentGroup;
            set { _currentGroup = value; RaisePropertyChanged(nameof(CurrentGroup)); }
        }

        public AutoCompleteObject CurrentAreaBeatSector
        {
            get => _currentAreaBeatSector;
            set { _currentAreaBeatSector = value; RaisePropertyChanged(nameof(CurrentAreaBeatSector)); }
        }

        public AutoCompleteObject CurrentStatus
        {
            get => _currentStatus;
            set { _currentStatus = value; RaisePropertyChanged(nameof(CurrentStatus)); }
        }

        public AutoCompleteObject CurrentOfficer
        {
            get => _currentOfficer;
            set { _currentOfficer = value; RaisePropertyChanged(nameof(CurrentOfficer)); }
        }

        /// <summary>
        /// After Init each list starts with its All entry, which ResetFilters and
        /// ExecuteGroupSelectedCommand take through First().
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> GroupList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> AreaBeatSectorList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StatusList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> OfficerList { get; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ICommand ToggleFilterCommand { get; private set; }
        public ICommand ApplyCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand GroupSelectedCommand { get; private set; }
        public ICommand AreaBeatSectorSelectedCommand { get; private set; }
        public ICommand StatusSelectedCommand { get; private set; }
        public ICommand OfficerSelectedCommand { get; private set; }

        public GuardTourListSearchToursPageModel(IGuardTourData guardTourData, IGroupData groupData, AreaBeatSectorData areaBeatSectorData,
            IGuardTourOfficerData guardTourOfficerData) : base(guardTourData)
        {
            _groupData = groupData;
            _areaBeatSectorData = areaBeatSectorData;
            _guardTourOfficerData = guardTourOfficerData;

            // Area/beat/sector, status and officer picks only store the choice; a group pick goes
            // through ExecuteGroupSelectedCommand because it also reloads the dependent list.
            ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
            ApplyCommand = GetTapCommand(ExecuteApplyCommand);
            CancelCommand = GetTapCommand(ExecuteCancelCommand);
            GroupSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteGroupSelectedCommand);
            AreaBeatSectorSelectedCommand = GetTapCommand<AutoCompleteObject>(e => CurrentAreaBeatSector = e);
            StatusSelectedCommand = GetTapCommand<AutoCompleteObject>(e => CurrentStatus = e);
            OfficerSelectedCommand = GetTapCommand<AutoCompleteObject>(e => CurrentOfficer = e);
        }

        public override async Task Init()
        {
            // Only groups of the guard tour module are offered, and their ids scope both the
            // officer load and the area/beat/sector lists.
            var groups = _groupData.GetAllGroupsForModule((int)ZenmerelModuleType.GuardTour);
            var groupIds = groups.Select(g => g.Id.Value).ToArray();

            // Offline, the officer list is built from whatever officers are already cached for
            // these groups.
            if (!OfflineManager.IsOfflineMode)
            {
                await _guardTourOfficerData.LoadGuardTourOfficerData(groupIds);
            }

            // The All entry is prepended to the name-sorted groups, so it stays first whatever the
            // group names are.
            GroupList.ReplaceRange(new[] { new AutoCompleteObject("ALL GROUPS", All, "") }
                .Concat(groups.Select(g => new AutoCompleteObject(g.Name, g.Id.Value, "")).OrderBy(x => x.AutoCompleteObjectText)));
            // Each entry's id is the status enum cast to int, so Filter compares it directly with
            // a tour's StatusId.
            StatusList.ReplaceRange(new[]
            {
                new AutoCompleteObject("ALL STATUSES", All, ""),
                new AutoCompleteObject("Scheduled", (int)GuardTourPatrolStatus.Scheduled, ""),
                new AutoCompleteObject("In Progress", (int)GuardTourPatrolStatus.InProgress, ""),
                new AutoCompleteObject("Complete", (int)GuardTourPatrolStatus.Complete, ""),
                new AutoCompleteObject("Incomplete", (int)GuardTourPatrolStatus.Incomplete, ""),
                new AutoCompleteObject("Pause", (int)GuardTourPatrolStatus.Pause, ""),
                new AutoCompleteObject("Unscheduled", (int)GuardTourPatrolStatus.Unscheduled, "")
            });
            // Officer entries carry the text "FirstName LastName". Filter matches that text
            // against the tour's comma-separated AssignedOfficers rather than using the officer's
            // id.
            OfficerList.ReplaceRange(new[] { new AutoCompleteObject("ALL OFFICERS", All, "") }
                .Concat(_guardTourOfficerData.GetGuardTourOfficersByGroupIdsCache(groupIds)
                                             .Select(o => new AutoCompleteObject($"{o.FirstName} {o.LastName}", o.Id, ""))
                                             .OrderBy(x => x.AutoCompleteObjectText)));

            // Order matters: ResetFilters needs the lists filled, and the snapshot must exist
            // before RefreshList, so the first refresh applies the All choices and keeps every
            // cached tour.
            ResetFilters();
            _appliedFilters = CurrentFilters();
            RefreshList();
        }

        protected override IEnumerable<GuardTourModel> Filter(IEnumerable<GuardTourModel> guardTours)
        {
            // Until Init has taken the first snapshot, every tour passes.
            if (_appliedFilters == null)
            {
                return guardTours;
            }

            // The ids are read once, outside the lambda. For example, with group 12 and All
            // elsewhere, only tours whose GroupId is 12 pass.
            var group = _appliedFilters[0].AutoCompleteObjectId;
            var areaBeatSector = _appliedFilters[1].AutoCompleteObjectId;
            var status = _appliedFilters[2].AutoCompleteObjectId;
            // The officer entry is kept whole because the match uses its text. Assigned " A B, C D
            // " with the choice "c d" matches, since IsAssignedTo trims and ignores case.
            var officer = _appliedFilters[3];

            return guardTours.Where(t => (group == All || t.GroupId == group)
                                         && (areaBeatSector == All || t.AreaBeatSectorId == areaBeatSector)
                                         && (status == All || t.StatusId == status)
                                         && (officer.AutoCompleteObjectId == All || IsAssignedTo(t, officer.AutoCompleteObjectText)));
        }

        /// <summary>
        /// The first press opens the panel; while it is open the same button resets the choices.
        /// </summary>
        public void ExecuteToggleFilterCommand()
        {
            // Reset while the panel is open leaves _appliedFilters alone, so the list does not
            // change until Apply.
            if (!IsFilterVisible)
            {
                FilterAction = "Reset";
                IsFilterVisible = true;
            }
            else
            {
                ResetFilters();
            }
        }

        public void ExecuteApplyCommand()
        {
            // A new array is taken, so later picks on the panel do not change the filters in
            // force.
            _appliedFilters = CurrentFilters();
            RefreshList();
            CloseFilter();
        }

        public void ExecuteCancelCommand()
        {
            // The group is restored and its list reloaded first, so the restored area/beat/sector
            // belongs to the list shown.
            CurrentGroup = _appliedFilters[0];
            LoadAreaBeatSectors();
            CurrentAreaBeatSector = _appliedFilters[1];
            CurrentStatus = _appliedFilters[2];
            CurrentOfficer = _appliedFilters[3];
            CloseFilter();
        }

        /// <summary>
        /// Areas, beats and sectors belong to a group, so a new group clears that choice.
        /// </summary>
        public void ExecuteGroupSelectedCommand(AutoCompleteObject group)
        {
            CurrentGroup = group;
            LoadAreaBeatSectors();
            // The first entry is the All area/beat/sector one, because the area/beat/sector chosen
            // earlier may not belong to the new group.
            CurrentAreaBeatSector = AreaBeatSectorList.First();
        }

        private void LoadAreaBeatSectors()
        {
            // With All groups, every real group id in GroupList is used. For example, [All, 3, 7]
            // gives [3, 7].
            var groupIds = CurrentGroup.AutoCompleteObjectId == All
                ? GroupList.Select(g => g.AutoCompleteObjectId).Where(id => id != All).ToArray()
                : new[] { CurrentGroup.AutoCompleteObjectId };

            // The All entry is again prepended to the sorted names so it stays first.
            AreaBeatSectorList.ReplaceRange(new[] { new AutoCompleteObject("ALL AREA/BEAT/SECTORS", All, "") }
                .Concat(_areaBeatSectorData.GetAreaBeatSectorsByGroupIds(groupIds)
                                           .Select(a => new AutoCompleteObject(a.AreaBeatSector1, a.ID, ""))
                                           .OrderBy(x => x.AutoCompleteObjectText)));
        }

        private void ResetFilters()
        {
            // The group is set first so the area/beat/sector list is reloaded for all groups
            // before its All entry is taken.
            CurrentGroup = GroupList.First();
            LoadAreaBeatSectors();
            CurrentAreaBeatSector = AreaBeatSectorList.First();
            CurrentStatus = StatusList.First();
            CurrentOfficer = OfficerList.First();
        }

        private AutoCompleteObject[] CurrentFilters()
        {
            // The order must match the indexes used by Filter and ExecuteCancelCommand.
            return new[] { CurrentGroup, CurrentAreaBeatSector, CurrentStatus, CurrentOfficer };
        }

        private void CloseFilter()
        {
            // Restoring the "Filter" text makes the next toggle press open the panel instead of
            // resetting the choices.
            FilterAction = "Filter";
            IsFilterVisible = false;
        }
    }
}
