/*
 * Holds the citation's main-tab pickers and location display, all reading and writing the
 * CitationModel owned by the parent tabbed page. Init fills the group list, then the street and
 * group-dependent lists, resolves the saved location, and only then subscribes to the parent's
 * ReportModelChanged and the model's GroupChanged. A report-model change re-runs that loading
 * against the parent's current model, and a group change reloads only the lists that depend on the
 * group. Picking a location updates its displayed path, the citation's location id and the address
 * fields.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;
using TELRETIA.Mobile.Core.Services.TalroNor;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The main tab of a citation: group, officer, citation type, disposition, date, location and
    /// address, the violations (opened in their own list), the amount and the payment terms. It
    /// edits the tabbed page's citation model in place.
    /// </summary>
    public class CitationDetailPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Lookup services injected through the constructor; the location service supplies both a
        /// location's full path and its stored address.
        /// </summary>
        private readonly ILocationData _locationData;
        private readonly IDispositionData _dispositionData;
        private readonly IGroupData _groupData;
        private readonly IUserData _userData;

        /// <summary>
        /// Starts as the placeholder text, so the location field shows it until Init resolves a
        /// location.
        /// </summary>
        private string _currentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
        private bool _isMultiFieldLocationVisible;
        private bool _isSpecificLocationVisible;

        /// <summary>
        /// The page must be pushed from a CitationTabbedPageModel, or this cast throws.
        /// </summary>
        public CitationTabbedPageModel Parent => (CitationTabbedPageModel)PreviousPageModel;

        public CitationModel CitationModel => Parent.CitationModel;

        public bool IsReadOnly => Parent.IsReadOnly;

        public int FieldDefPageId => Parent.FieldDefPageId;

        /// <summary>
        /// The full path of the chosen location, set from the tree node on a pick or read from the
        /// cache by id.
        /// </summary>
        public string CurrentLocation
        {
            get => _currentLocation;
            set
            {
                // Notification is raised only on a real change, so re-applying the same text does
                // not refresh the binding.
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Shows the separate address parts; true only when the citation uses multi-field addresses
        /// and a location is set.
        /// </summary>
        public bool IsMultiFieldLocationVisible
        {
            get => _isMultiFieldLocationVisible;
            set
            {
                if (_isMultiFieldLocationVisible != value)
                {
                    _isMultiFieldLocationVisible = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Shows the one-line address instead; with no location both this and the multi-field flag
        /// are false.
        /// </summary>
        public bool IsSpecificLocationVisible
        {
            get => _isSpecificLocationVisible;
            set
            {
                if (_isSpecificLocationVisible != value)
                {
                    _isSpecificLocationVisible = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// An empty list on an editable citation shows a prompt such as "Add Violation";
        /// otherwise the count, such as "Violation (2)".
        /// </summary>
        public string ViolationLabelCount
        {
            get
            {
                // The noun comes from the parent's violation field configuration and falls back to
                // "Violation" when none is set.
                var name = Parent.ViolationFieldConfig?.Name ?? "Violation";
                // A read-only citation with no violations gets "Violation (0)" rather than the add
                // prompt.
                if (CitationModel.Violations.Count <= 0 && !IsReadOnly)
                {
                    return "Add " + name;
                }

                return $"{name} ({CitationModel.Violations.Count})";
            }
        }

        /// <summary>
        /// Picker sources are refilled in place, so the bound collection instances never change.
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> GroupList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> OfficerList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> CitationTypeList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> DispositionList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetDirectionList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetTypeList { get; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ICommand GroupSelectedCommand { get; }
        public ICommand OfficerSelectedCommand { get; }
        public ICommand CitationTypeSelectedCommand { get; }
        public ICommand DispositionSelectedCommand { get; }
        public ICommand LocationSelectedCommand { get; }
        public ICommand StreetDirectionSelectedCommand { get; }
        public ICommand StreetTypeSelectedCommand { get; }
        public ICommand ViolationCommand { get; }

        public CitationDetailPageModel(ILocationData locationData, IDispositionData dispositionData, IGroupData groupData, IUserData userData)
        {
            _locationData = locationData;
            _dispositionData = dispositionData;
            _groupData = groupData;
            _userData = userData;

            // Only group selection is async, because it fetches the group off the UI thread; the
            // other commands write straight into the shared CitationModel.
            GroupSelectedCommand = GetTapCommandAsync<AutoCompleteObject>(ExecuteGroupSelectedCommand);
            OfficerSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteOfficerSelectedCommand);
            CitationTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(item => CitationModel.CitationType = item);
            DispositionSelectedCommand = GetTapCommand<AutoCompleteObject>(item => CitationModel.Disposition = item);
            LocationSelectedCommand = GetTapCommand<ITreeNode>(ExecuteLocationSelectedCommand);
            // Street direction and type are stored on the citation's address model, not on the
            // citation itself.
            StreetDirectionSelectedCommand = GetTapCommand<AutoCompleteObject>(item => CitationModel.LocationAddressModel.StreetDirection = item);
            StreetTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(item => CitationModel.LocationAddressModel.StreetType = item);
            ViolationCommand = GetTapCommand(ExecuteViolationCommand);
        }

        /// <summary>
        /// The lists are filled before the handlers are attached, so they only fire after the
        /// first load.
        /// </summary>
        public void Init()
        {
            LoadGroupList();
            InitData();
            Parent.ReportModelChanged += HandleReportModelChanged;
            CitationModel.GroupChanged += HandleGroupChanged;
        }

        /// <summary>
        /// Runs when the violation list closes: the amount is the sum of the violations' fines.
        /// </summary>
        public override void ReverseInit(object value)
        {
            RaisePropertyChanged(nameof(ViolationLabelCount));
        }

        private void InitData()
        {
            // The street lists are loaded with -1 where the citation type list gets the group id.
            LoadAutoCompleteListValues(StreetDirectionList, "Direction", -1);
            LoadAutoCompleteListValues(StreetTypeList, "C_StreetType", -1);
            // Uses the GroupId of the model current at the call, so a model swapped by the parent
            // gets its own group's values.
            LoadGroupDependentLists();
            // Must run after the street lists load, because the address is matched by id against
            // them.
            SetLocationById(CitationModel.LocationId);
            // Rebinds every field to the model, which may be a new instance after
            // ReportModelChanged.
            RaisePropertyChanged(nameof(CitationModel));
            RaisePropertyChanged(nameof(ViolationLabelCount));
        }

        /// <summary>
        /// Citation types, dispositions and officers depend on the citation's group.
        /// </summary>
        private void LoadGroupDependentLists()
        {
            // Read once so all three lists are filled for the same group.
            var groupId = CitationModel.GroupId;

            CitationTypeList.Clear();
            LoadAutoCompleteListValues(CitationTypeList, "CitationType", groupId);

            DispositionList.Clear();
            // Only dispositions for the citation report type, keyed by their ID and sorted by
            // text.
            DispositionList.AddRange(_dispositionData.GetDispositionsCache(groupId, (int)ReportType.CitationReport)
                .Select(x => new AutoCompleteObject(x.Value, x.ID.Value))
                .OrderBy(x => x.AutoCompleteObjectText), NotifyCollectionChangedAction.Add);

            OfficerList.Clear();
            // Officers are the group members visible under the current user's permissions, keyed
            // by officer id with the name as text.
            OfficerList.AddRange(_userData.GetGroupMemberOfficerIdAndNameListByUserPermissions(CurrentUserId, groupId)
                .Select(x => new AutoCompleteObject(x.Value, x.Key))
                .OrderBy(x => x.AutoCompleteObjectText), NotifyCollectionChangedAction.Add);
        }

        /// <summary>
        /// Only groups in which the user may create citations are offered.
        /// </summary>
        private void LoadGroupList()
        {
            // Not cleared first, so it is filled once by Init; a group with no citation permission
            // record counts as not allowed through the ?? false.
            GroupList.AddRange(_groupData.GetAllGroups()
                .Where(x => UserPermissionData.GetUserRolePermission(ZenmerelModuleType.Citation, x.Id.Value)?.IsCreator ?? false)
                .Select(x => new AutoCompleteObject(x.Name, x.Id.Value))
                .OrderBy(x => x.AutoCompleteObjectText), NotifyCollectionChangedAction.Add);
        }

        private async Task ExecuteGroupSelectedCommand(AutoCompleteObject selectedItem)
        {
            // The finally block dismisses the indicator even if the group lookup throws.
            DisplayLoading("Loading...");
            try
            {
                var selectedGroup = await Task.Run(() => _groupData.GetGroupById(selectedItem.AutoCompleteObjectId));
                // Back on the UI thread, setting the group raises GroupChanged, which reloads the
                // group's bound lists.
                CitationModel.Group = selectedItem;
                // The session's current group is updated as well as the citation's own group.
                ZenmerelMobileSession.CurrentGroup = selectedGroup;
            }
            finally
            {
                DismissLoading();
            }
        }

        private void ExecuteOfficerSelectedCommand(AutoCompleteObject selectedItem)
        {
            // The list shows "Last, First" already, as OfficerModel.FullName does.
            CitationModel.Officer = new OfficerModel { Id = selectedItem.AutoCompleteObjectId, LastName = selectedItem.AutoCompleteObjectText };
        }

        private void ExecuteLocationSelectedCommand(ITreeNode node)
        {
            // The node must carry an id, because its Value is read for both the citation and the
            // address lookup.
            CurrentLocation = node.FullString;
            CitationModel.LocationId = node.Id.Value;
            // Passing true marks a fresh pick, so the address parts are overwritten from the
            // location's stored address.
            SetLocationAddress(node.Id.Value, true);
        }

        /// <summary>
        /// A read-only citation with no violations opens nothing.
        /// </summary>
        private void ExecuteViolationCommand()
        {
            // An editable citation can always open the list to add violations; a read-only one
            // needs at least one to show.
            if (CitationModel.Violations.Count > 0 || !IsReadOnly)
            {
                PushModalPageModel<ViolationListPageModel>();
            }
        }

        private void SetLocationById(int locationId)
        {
            if (locationId > 0)
            {
                // A location missing from the cache leaves the placeholder text, but the address
                // is still looked up by the same id.
                var location = _locationData.GetLocationCacheById(locationId);
                CurrentLocation = location?.FullString ?? AutoCompleteObject.Default.AutoCompleteObjectText;
                SetLocationAddress(locationId, false);
            }
            else
            {
                CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
                IsMultiFieldLocationVisible = false;
                IsSpecificLocationVisible = false;
            }
        }

        /// <summary>
        /// A group with multi-field addresses shows the address parts, copied from the location
        /// when the user has just picked it; otherwise the location's address shows as one line.
        /// </summary>
        private void SetLocationAddress(int locationId, bool newLocationSelected)
        {
            var locationAddress = _locationData.GetLocationAddressCacheById(locationId);
            var addressModel = CitationModel.LocationAddressModel;

            // For example, a multi-field citation with location 12 shows the parts and hides the
            // one-line address; a single-field citation shows only the one-line address.
            IsMultiFieldLocationVisible = CitationModel.IsMultipleFieldAddress && locationId > 0;
            IsSpecificLocationVisible = !CitationModel.IsMultipleFieldAddress;

            // When a saved citation is reopened, newLocationSelected is false, so the stored
            // address parts are kept rather than overwritten.
            if (CitationModel.IsMultipleFieldAddress && newLocationSelected && locationAddress != null)
            {
                addressModel.StreetNumber = locationAddress.StreetNumber;
                // Direction and type are matched by id against the loaded lists; an id not found
                // there falls back to the default entry.
                addressModel.StreetDirection = StreetDirectionList.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.DirectionId)) ?? AutoCompleteObject.Default;
                addressModel.StreetName = locationAddress.StreetName;
                addressModel.StreetType = StreetTypeList.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.StreetTypeId)) ?? AutoCompleteObject.Default;
                addressModel.Apartment = locationAddress.Apartment;
                addressModel.City = locationAddress.City;
                addressModel.State = locationAddress.State;
                addressModel.Zip = locationAddress.Zip;
                addressModel.Country = locationAddress.Country;
            }

            // The one-line label is rebuilt every time, with direction and type ids turned into
            // text through the same two lists.
            addressModel.FullAddressLabel = locationAddress.GetFullAddress(StreetDirectionList, StreetTypeList);
        }

        private void HandleReportModelChanged(object sender, EventArgs e)
        {
            // Removing before adding leaves exactly one handler on the current model, whether the
            // parent kept the old model or swapped in a new one.
            CitationModel.GroupChanged -= HandleGroupChanged;
            CitationModel.GroupChanged += HandleGroupChanged;
            InitData();
        }

        private void HandleGroupChanged(object sender, EventArgs e)
        {
            // Only the citation types, dispositions and officers are reloaded; the group list and
            // the chosen location stay as they are.
            LoadGroupDependentLists();
        }
    }
}
