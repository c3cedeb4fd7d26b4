/*
 * Backs the detail tab of a case report, keeping the parent tabbed page model's report in step
 * with the user's choices of group, disposition, incident types, street parts and primary and
 * secondary locations. Init must run after the page is pushed from the tabbed page, because nearly
 * every member reads the report through Parent. Init fills the group list and calls InitData,
 * which loads the street and disposition lists before resolving locations, since address labels
 * look up street names in those lists. A group change on the report reruns location reset,
 * InitData and the parent's tab and toolbar setup. The pass-down log flags are recomputed from
 * permissions on every read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;
using Common.Mobile.Forms.Base;
using System.Threading.Tasks;
using System.Linq;
using TELRETIA.Common.Enums;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class CaseReportDetailPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Cache-backed data services; the location and group services are read synchronously here,
        /// except the group lookup wrapped in Task.Run when the user picks a group.
        /// </summary>
        private readonly ILocationData _locationData;
        private readonly IDispositionData _dispositionData;
        private readonly IGroupData _groupData;
        /// <summary>
        /// Optional; when it is null the group list stays empty and both pass-down log flags read
        /// false.
        /// </summary>
        private readonly IUserPermissionData _userPermissionData;
        public bool HasAutoNumbering { 
            get
            {
                return _hasAutoNumbering;
            } 
            set
            {
                if (_hasAutoNumbering != value)
                {
                    _hasAutoNumbering = value;
                    RaisePropertyChanged(nameof(HasAutoNumbering));
                }
            }
        }
        /// <summary>
        /// Starts true, so the report number is not editable until RefreshAutoNumbering has read
        /// the report's group.
        /// </summary>
        bool _hasAutoNumbering = true;
        public bool HasOfflineMobileNumber
        {
            get
            {
                return !string.IsNullOrEmpty(Parent.CaseReportModel.ReportOfflineNumber);
            }
        }
        public bool ShowReportNumber
        {
            get
            {
                return !HasOfflineAndNoOnlineReferenceNumber;
            }
        }
        /// <summary>
        /// True when the report number is null or "0", or when it matches the offline number
        /// ignoring case; for example ReportNumber "ab12" with offline number "AB12" gives true,
        /// which hides the number through ShowReportNumber.
        /// </summary>
        public bool HasOfflineAndNoOnlineReferenceNumber
        {
            get
            {
                if (Parent.CaseReportModel.ReportNumber == null || Parent.CaseReportModel.ReportNumber == "0")
                {
                    return true;
                }
                else
                {
                    return Parent.CaseReportModel.ReportNumber?.Equals(Parent.CaseReportModel.ReportOfflineNumber, StringComparison.InvariantCultureIgnoreCase) ?? false;
                }
            }
        }
        /// <summary>
        /// Editable only for groups without auto numbering, and only while the report number
        /// differs from the offline number by exact, case-sensitive comparison.
        /// </summary>
        public bool HasEditableReportNumber
        {
            get
            {
                return !_hasAutoNumbering && Parent.CaseReportModel.ReportNumber != Parent.CaseReportModel.ReportOfflineNumber;
            }
        }

        string _currentLocation = "";
        public string CurrentLocation
        {
            get
            {
                return _currentLocation;
            }
            set
            {
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    RaisePropertyChanged(nameof(CurrentLocation));
                }
            }
        }

        string _currentSecondaryLocation = "";
        public string CurrentSecondaryLocation
        {
            get
            {
                return _currentSecondaryLocation;
            }
            set
            {
                if (_currentSecondaryLocation != value)
                {
                    _currentSecondaryLocation = value;
                    RaisePropertyChanged(nameof(CurrentSecondaryLocation));
                }
            }
        }

        bool _isMultiFieldLocationVisible;
        public bool IsMultiFieldLocationVisible
        {
            get
            {
                return _isMultiFieldLocationVisible;
            }
            set
            {
                if (_isMultiFieldLocationVisible != value)
                {
                    _isMultiFieldLocationVisible = value;
                    RaisePropertyChanged(nameof(IsMultiFieldLocationVisible));
                }
            }
        }

        bool _isSpecificLocationVisible;
        public bool IsSpecificLocationVisible
        {
            get
            {
                return _isSpecificLocationVisible;
            }
            set
            {
                if (_isSpecificLocationVisible != value)
                {
                    _isSpecificLocationVisible = value;
                    RaisePropertyChanged(nameof(IsSpecificLocationVisible));
                }
            }
        }

        /// <summary>
        /// With a field name of "Incident Type", an editable report with no types shows "Add
        /// Incident Type", three types show "Incident Type (3)", and a read-only empty report shows
        /// "Incident Type (0)".
        /// </summary>
        public string IncidentTypeLabelCount
        {
            get
            {
                if (Parent.CaseReportModel.IncidentTypes.Count <= 0 && !Parent.IsReadOnly)
                    return "Add " + Parent.IncidentTypeFieldConfig.Name;
                return $"{Parent.IncidentTypeFieldConfig.Name} ({Parent.CaseReportModel.IncidentTypes.Count})";
            }
        }

        /// <summary>
        /// Cast on each read; if the previous page model is of another type the cast throws
        /// InvalidCastException, so the page must be reached from the tabbed case report page.
        /// </summary>
        public CaseReportTabbedPageModel Parent => (CaseReportTabbedPageModel)PreviousPageModel;
        /// <summary>
        /// GroupList is filled once in Init and not cleared afterwards, while DispositionList is
        /// cleared and rebuilt for the report's group each time InitData runs.
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> GroupList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> DispositionList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetDirectionList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetTypeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ICommand GroupSelectedCommand { get; }
        public ICommand DispositionSelectedCommand { get; private set; }
        public ICommand IncidentTypeCommand { get; private set; }
        public ICommand LocationSelectedCommand { get; private set; }
        public ICommand StreetDirectionSelectedCommand { get; private set; }
        public ICommand StreetTypeSelectedCommand { get; private set; }
        public ICommand SecondaryLocationSelectedCommand { get; private set; }
        
        /// <summary>
        /// Not cached and no change notification is raised here, so the binding sees the permission
        /// as it stood when the property was last read.
        /// </summary>
        public bool IsPassDownLogCreator
        {
            get
            {
                return HasPassDownLogCreatePermission();
            }
        }
        public bool IsPassDownLogReader
        {
            get
            {
                return HasPassDownLogReadPermission();
            }
        }


        /// <summary>
        /// The commands only wrap the Execute methods; none of them touches Parent until invoked,
        /// so construction works before Init.
        /// </summary>
        public CaseReportDetailPageModel(ILocationData locationData, IDispositionData dispositionData, IGroupData groupData, IUserPermissionData userPermissionData = null)
        {
            _locationData = locationData;
            _dispositionData = dispositionData;
            _groupData = groupData;
            _userPermissionData = userPermissionData;
            GroupSelectedCommand = GetTapCommand(async (AutoCompleteObject e) => await ExecuteGroupSelectedCommand(e));
            DispositionSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteDispositionSelectedCommand);
            IncidentTypeCommand = GetTapCommand(ExecuteIncidentTypeCommand);
            LocationSelectedCommand = GetTapCommand(async (ITreeNode e) => await ExecuteLocationSelectedCommand(e));
            StreetDirectionSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteStreetDirectionSelectedCommand);
            StreetTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteStreetTypeSelectedCommand);
            SecondaryLocationSelectedCommand = GetTapCommand(async (ITreeNode e) => await ExecuteSecondaryLocationSelectedCommand(e));
        }

        /// <summary>
        /// Handlers are attached after the first data load so that loading does not trigger a group
        /// change cycle; Init should run once per page instance, as each call adds the handlers
        /// again.
        /// </summary>
        public void Init()
        {
            LoadGroupAutoCompleteList();
            InitData();
            Parent.ReportModelChanged += HandleCaseReportModelChanged;
            Parent.CaseReportModel.GroupChanged += HandleCaseReportGroupChanged;
        }

        /// <summary>
        /// Re-raises only the count label, so the label reflects incident type changes made while
        /// another page was on top.
        /// </summary>
        public override void ReverseInit(object value)
        {
            RaisePropertyChanged(nameof(IncidentTypeLabelCount));
        }

        private void InitData()
        {
            // Auto numbering is read first; the street lists are loaded before SetLocationById
            // because the address label and address fields are looked up in them.
            RefreshAutoNumbering();
            LoadAutoCompleteListValues(StreetDirectionList, "Direction", -1);
            LoadAutoCompleteListValues(StreetTypeList, "C_StreetType", -1);
            LoadDispositionAutoCompleteListValues();
            SetLocationById(Parent.CaseReportModel.LocationId);
            SetLocationById(Parent.CaseReportModel.SecondaryLocationId, true);
        }

        public async Task ExecuteGroupSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            try
            {
                // The group record is fetched off the calling thread; the finally block dismisses
                // the loading indicator even if this lookup or the assignments below throw.
                Group selectedGroup = await Task.Run(() => _groupData.GetGroupById(selectedItem.AutoCompleteObjectId));
                // Back on the UI thread, the report's group is set before the session's current
                // group. Setting it can raise GroupChanged, which rebuilds the page's bound lists
                // and tabs for the new group.
                Parent.CaseReportModel.Group = selectedItem;
                ZenmerelMobileSession.CurrentGroup = selectedGroup;
            }
            finally
            {
                DismissLoading();
            }
        }
        public void ExecuteDispositionSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.CaseReportModel.Disposition = selectedItem;
        }
        public void ExecuteIncidentTypeCommand()
        {
            // Parsed as (count > 0 and read-only) or not read-only, so the list opens in every
            // case except a read-only report with no incident types.
            if (Parent.CaseReportModel.IncidentTypes.Count > 0 && Parent.IsReadOnly || !Parent.IsReadOnly)
            {
                PushModalPageModel<IncidentTypeListPageModel>();                
            }
        }

        public void ExecuteStreetDirectionSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.CaseReportModel.LocationAddressModel.StreetDirection = selectedItem;
        }
        public void ExecuteStreetTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.CaseReportModel.LocationAddressModel.StreetType = selectedItem;
        }

        /// <summary>
        /// Passing true for a new selection lets the picked location's stored address overwrite the
        /// report's address fields; e.Id must have a value or Value throws.
        /// </summary>
        public async Task ExecuteLocationSelectedCommand(ITreeNode e)
        {
            await Task.Run(() =>
            {
                CurrentLocation = e.FullString;
                Parent.CaseReportModel.LocationId = e.Id.Value;
                SetLocationAddressByLocationId(e.Id.Value, true);
            });
        }
        /// <summary>
        /// Only the text and id change here; the secondary location has no address handling.
        /// </summary>
        public async Task ExecuteSecondaryLocationSelectedCommand(ITreeNode e)
        {
            await Task.Run(() =>
            {
                CurrentSecondaryLocation = e.FullString;
                Parent.CaseReportModel.SecondaryLocationId = e.Id.Value;
            });
        }

        /// <summary>
        /// An id of zero or less shows the default entry's text; for the primary location it leaves
        /// the address visibility flags as they were, while a positive id refreshes them through
        /// SetLocationAddressByLocationId.
        /// </summary>
        public void SetLocationById(int locationId, bool isSecondaryLocation = false)
            {
            if (locationId > 0)
            {
                HLocation location = _locationData.GetLocationCacheById(locationId);
                if (isSecondaryLocation)
                {
                    CurrentSecondaryLocation = location.FullString;
                }
                else
                {
                    CurrentLocation = location.FullString;
                    SetLocationAddressByLocationId(locationId);
                }
            }
            else
            {
                if (isSecondaryLocation)
                {
                    // The secondary path never loads an address, unlike the primary path below.
                    CurrentSecondaryLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
                }
                else
                {
                    CurrentLocation = AutoCompleteObject.Default.AutoCompleteObjectText;
                }
            }
        }

        /// <summary>
        /// Both panels are hidden first, then at most one is shown: the multi-field panel when the
        /// report uses multiple address fields and the id is positive, otherwise the single-line
        /// panel.
        /// </summary>
        private void SetLocationAddressByLocationId(int locationId, bool newLocationSelected = false)
        {
            IsMultiFieldLocationVisible = false;
            IsSpecificLocationVisible = false;
            LocationAddress locationAddress = _locationData.GetLocationAddressCacheById(locationId);
            if (Parent.CaseReportModel.IsMultipleFieldAddress)
            {
                IsMultiFieldLocationVisible = locationId > 0;
                // Stored address fields are copied only for a new selection, so reopening a saved
                // report keeps the address the user entered.
                if (newLocationSelected && locationAddress != null)
                {
                    OverwriteExistingLocation(locationAddress);
                }
                Parent.CaseReportModel.LocationAddressModel.FullAddressLabel = locationAddress.GetFullAddress(StreetDirectionList, StreetTypeList);
            }
            else
            {
                SetFullAddressLabel(locationAddress);
            }
        }

        /// <summary>
        /// Only non-blank values and positive ids are copied, so a blank field in the location's
        /// address keeps the report's current value; a direction or street type id missing from its
        /// list sets that field to null.
        /// </summary>
        void OverwriteExistingLocation(LocationAddress locationAddress)
        {
            if (!string.IsNullOrWhiteSpace(locationAddress.StreetNumber))
            {
                Parent.CaseReportModel.LocationAddressModel.StreetNumber = locationAddress.StreetNumber;
            }
            if (locationAddress.DirectionId.HasValue && locationAddress.DirectionId > 0)
            {
                Parent.CaseReportModel.LocationAddressModel.StreetDirection = StreetDirectionList?.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.DirectionId));
            }
            if (!string.IsNullOrWhiteSpace(locationAddress.StreetName))
            {
                Parent.CaseReportModel.LocationAddressModel.StreetName = locationAddress.StreetName;
            }
            if (locationAddress.StreetTypeId.HasValue && locationAddress.StreetTypeId > 0)
            {
                Parent.CaseReportModel.LocationAddressModel.StreetType = StreetTypeList?.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.StreetTypeId));
            }
            if (!string.IsNullOrWhiteSpace(locationAddress.Apartment))
            {
                Parent.CaseReportModel.LocationAddressModel.Apartment = locationAddress.Apartment;
            }
            if (!string.IsNullOrWhiteSpace(locationAddress.City))
            {
                Parent.CaseReportModel.LocationAddressModel.City = locationAddress.City;
            }
            if (!string.IsNullOrWhiteSpace(locationAddress.State))
            {
                    Parent.CaseReportModel.LocationAddressModel.State = locationAddress.State;
            }
            if (!string.IsNullOrWhiteSpace(locationAddress.Zip))
            {
                Parent.CaseReportModel.LocationAddressModel.Zip = locationAddress.Zip;
            }
            if (!string.IsNullOrWhiteSpace(locationAddress.Country))
            {
                    Parent.CaseReportModel.LocationAddressModel.Country = locationAddress.Country;
            }
        }

        /// <summary>
        /// Non-blank parts are joined in street order, each followed by a space except the country;
        /// for number "12", name "Main", city "Springfield" and nothing else the label is "12 Main
        /// Springfield " with a trailing space.
        /// </summary>
        void SetFullAddressLabel(LocationAddress locationAddress)
        {
            IsSpecificLocationVisible = true;
            // The label is cleared before the null check, so a location without an address record
            // shows an empty label rather than the previous location's.
            Parent.CaseReportModel.LocationAddressModel.FullAddressLabel = string.Empty;
            if (locationAddress == null)
                return;
            string address = string.Empty;
            address += !string.IsNullOrWhiteSpace(locationAddress.StreetNumber) ? locationAddress.StreetNumber + " " : string.Empty;
            address += locationAddress.DirectionId.HasValue && locationAddress.DirectionId > 0 ? StreetDirectionList?.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.DirectionId))?.AutoCompleteObjectText + " " : string.Empty;
            address += !string.IsNullOrWhiteSpace(locationAddress.StreetName) ? locationAddress.StreetName + " " : string.Empty;
            address += locationAddress.StreetTypeId.HasValue && locationAddress.StreetTypeId > 0 ? StreetTypeList?.FirstOrDefault(s => s.AutoCompleteObjectId.Equals(locationAddress.StreetTypeId))?.AutoCompleteObjectText + " " : string.Empty;
            address += !string.IsNullOrWhiteSpace(locationAddress.Apartment) ? locationAddress.Apartment + " " : string.Empty;
            address += !string.IsNullOrWhiteSpace(locationAddress.City) ? locationAddress.City + " " : string.Empty;
            address += !string.IsNullOrWhiteSpace(locationAddress.State) ? locationAddress.State + " " : string.Empty;
            address += !string.IsNullOrWhiteSpace(locationAddress.Zip) ? locationAddress.Zip + " " : string.Empty;
            address += !string.IsNullOrWhiteSpace(locationAddress.Country) ? locationAddress.Country : string.Empty;
            Parent.CaseReportModel.LocationAddressModel.FullAddressLabel = address;

        }

        private void LoadGroupAutoCompleteList()
        {
            // The list offers only groups in which the user may create case reports. A group
            // without a permission record is left out, as is every group when the optional
            // permission service is absent, and the list is sorted by name.
            GroupList.AddRange(_groupData.GetAllGroups().Where(x => _userPermissionData?.GetUserRolePermission(ZenmerelModuleType.CaseReport, x.Id.Value)?.IsCreator ?? false).Select(x => new AutoCompleteObject(x.Name, x.Id.Value)).OrderBy(x => x.AutoCompleteObjectText), NotifyCollectionChangedAction.Add);
        }

        private void LoadDispositionAutoCompleteListValues()
        {
            DispositionList.Clear();
            // Dispositions are limited to the report's current group and the case report type,
            // converted to id and text pairs and sorted by text.
            DispositionList.AddRange(_dispositionData.GetDispositionsCache(Parent.CaseReportModel.GroupId, (int)ReportType.CaseReport).Select(x => new AutoCompleteObject(x.Value, x.ID.Value)).OrderBy(x => x.AutoCompleteObjectText), NotifyCollectionChangedAction.Add);

        }

        /// <summary>
        /// Location reset runs before InitData so that SetLocationById there sees the cleared ids;
        /// InitData also reloads the dispositions and auto numbering for the new group, and only
        /// the toolbar update is marshalled to the UI thread.
        /// </summary>
        private void HandleCaseReportGroupChanged(object sender, EventArgs e)
        {
            SetLocationValueForNewGroup();
            InitData();
            Parent.SetFieldDefAndTabs();
            RunOnUiThread(() =>
            {
                Parent.SetupToolbarItems();
            });
        }

        /// <summary>
        /// A null group location counts as 1, so the report's location is reset to the default
        /// entry only when the group's value is set to something other than 1; the secondary
        /// location follows the same rule using fk_SecondaryLocation.
        /// </summary>
        private void SetLocationValueForNewGroup()
        {
            Group group = _groupData.GetGroupById(Parent.CaseReportModel.Group.AutoCompleteObjectId);
            if ((group.LocationId ?? 1) != 1)
            {
                Parent.CaseReportModel.LocationId = AutoCompleteObject.Default.AutoCompleteObjectId;
                // Passing true here lets the reset location's address, if any, overwrite the
                // report's address fields as a fresh choice would.
                SetLocationAddressByLocationId(Parent.CaseReportModel.LocationId, true);
            }
            if ((group.fk_SecondaryLocation ?? 1) != 1)
            {
                Parent.CaseReportModel.SecondaryLocationId = AutoCompleteObject.Default.AutoCompleteObjectId;
            }
        }
        /// <summary>
        /// Runs when the parent replaces its report model; the group handler is attached to
        /// whichever model is current at that moment, and the number flags are re-raised because
        /// they read the new model.
        /// </summary>
        private void HandleCaseReportModelChanged(object sender, EventArgs e)
        {
            SetLocationById(Parent.CaseReportModel.LocationId);
            RaisePropertyChanged(nameof(IncidentTypeLabelCount));
            RaisePropertyChanged(nameof(HasOfflineAndNoOnlineReferenceNumber));
            RaisePropertyChanged(nameof(HasEditableReportNumber));
            Parent.CaseReportModel.GroupChanged += HandleCaseReportGroupChanged;
        }

        void RefreshAutoNumbering()
        {
            var selectedGroup = _groupData.GetGroupById(Parent.CaseReportModel.GroupId);
            // Read from the group stored on the report, so it changes only when InitData runs
            // again after a group change.
            HasAutoNumbering = selectedGroup.HasAutoNumbering(ReportType.CaseReport);
        }

        /// <summary>
        /// Returns null when the login has no pass-down log, when the permission service is absent,
        /// or when no permission record exists for the report's group.
        /// </summary>
        Permission GetPassDownLogPermissions()
        {
            if (!ZenmerelMobileSession.LoginData.HasPassDownLog)
                return null;
            var groupId = Parent.CaseReportModel.GroupId;
            Permission permission = _userPermissionData?.GetUserRolePermission(ZenmerelModuleType.PassDownLog, groupId);
            return permission;
    }

        bool HasPassDownLogCreatePermission()
        {
            Permission permission = GetPassDownLogPermissions();
            return permission != null && permission.IsCreator;
        }

        bool HasPassDownLogReadPermission()
        {
            Permission permission = GetPassDownLogPermissions();
            // A creator is also treated as a reader, so IsPassDownLogCreator true implies
            // IsPassDownLogReader true.
            return permission != null && (permission.IsCreator || permission.IsReader);
        }
    }
}
