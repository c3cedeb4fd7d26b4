/*
 * Backs the daily-log info tab of an incident file by keeping the property, location and
 * sub-location pickers in step with the incident model owned by the parent tabbed page model. Init
 * must run once Parent is available, because it reads the parent's read-only flag and the model's
 * property and department GUIDs. It works out read-only mode, fills the property list and then the
 * location list, which also loads sub-locations when a location is already chosen. Picking a
 * property clears location and sub-location and reloads both lists, and picking a location clears
 * the sub-location and loads that location's children.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using iTrak.Mobile.DTO;
using Microsoft.AppCenter.Analytics;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    public class DailyLogInfoPageModel : ITrakBasePageModel
    {
        private readonly IDropdownData _dropdownData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly IGlobalSettingsData _globalSettingsData;

        /// <summary>
        /// Casts PreviousPageModel on every access, so it throws InvalidCastException unless this
        /// page was reached from an IncidentFileTabbedPageModel; every loader and command below
        /// depends on it.
        /// </summary>
        public IncidentFileTabbedPageModel Parent => (IncidentFileTabbedPageModel)PreviousPageModel;

        #region Private Fields

        private bool _enabledSubLocation;
        private bool _isReadOnly;

        #endregion

        #region Public Properties

        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged, unlike IsReadOnly, which
        /// only notifies on change.
        /// </summary>
        public bool EnabledSubLocation
        {
            get => _enabledSubLocation;
            set
            {
                _enabledSubLocation = value;
                RaisePropertyChanged(nameof(EnabledSubLocation));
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

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> LocationList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> SubLocationList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject> PropertyList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        #endregion

        #region Commands

        public System.Windows.Input.ICommand LocationSelectedCommand { get; private set; }

        public System.Windows.Input.ICommand SubLocationSelectedCommand { get; private set; }

        public System.Windows.Input.ICommand PropertySelectedCommand { get; private set; }

        #endregion

        public DailyLogInfoPageModel(IDropdownData dropdownData, IUserPermissionData userPermissionData, IGlobalSettingsData globalSettingsData)
        {
            _dropdownData = dropdownData;
            _userPermissionData = userPermissionData;
            _globalSettingsData = globalSettingsData;

            LocationSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteLocationSelectedCommand);

            SubLocationSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteSubLocationSelectedCommand);

            // PropertyList items are built as AutoCompleteObject<Property> in LoadPropertyList,
            // which matches this command's parameter type.
            PropertySelectedCommand = GetTapCommand<AutoCompleteObject<Property>>(ExecutePropertySelectedCommand);
        }

        public void Init()
        {
            IsReadOnly = GetIsReadOnly();

            if (IsReadOnly)
            {
                // Logged only when read-only mode is on, once per Init call.
                Analytics.TrackEvent("Daily Log in Read Only Mode");
            }

            LoadPropertyList();

            LoadLocationList();
        }


        private void LoadLocationList()
        {
            // ReplaceRange swaps the whole list, sorted by display text, and each item keeps its
            // Dropdown as the model and its Id as a string key. The query is filtered by the
            // current PropertyGUID and DepartmentGUID, so the list goes stale whenever the
            // property changes.
            LocationList.ReplaceRange(_dropdownData.GetByType("Location", Parent.IncidentFileModel.PropertyGUID, Parent.IncidentFileModel.DepartmentGUID).Select(x => new AutoCompleteObject<Dropdown>(x.Value, -1, x, x.Id.ToString())).OrderBy(x => x.AutoCompleteObjectText));

            // The pattern match skips a Location of any other type, such as
            // AutoCompleteObject.Default, so sub-locations are loaded only for a chosen Dropdown
            // location.
            if (Parent.IncidentFileModel.Location is AutoCompleteObject<Dropdown> location)
            {
                LoadSubLocationCompleteList(location.Model.Id);
            }
        }

        private void LoadSubLocationCompleteList(Guid locationId)
        {
            // Always empty even if the user has not modified it.
            if (locationId == Guid.Empty)
            {
                ResetSubLocation();
                return;
            }

            // This is the only path that enables the sub-location picker; an empty id goes through
            // ResetSubLocation instead.
            EnabledSubLocation = true;

            // Get all SubLocations related to a Location.
            SubLocationList.ReplaceRange(_dropdownData.GetByType("Sublocation", Parent.IncidentFileModel.PropertyGUID, Parent.IncidentFileModel.DepartmentGUID, locationId).Select(x => new AutoCompleteObject<Dropdown>(x.Value, -1, x, x.Id.ToString())).OrderBy(x => x.AutoCompleteObjectText));
        }

        private void LoadPropertyList()
        {
            // Only properties for which the user has create permission in the DailyLog module are
            // offered. AddRange appends to whatever the list already holds.
            PropertyList.AddRange(_userPermissionData.GetPropertiesWithCreatePermission(ITrakModuleType.DailyLog).Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, x.Id.ToString())).OrderBy(x => x.AutoCompleteObjectText));
        }

        #region Methods

        public void ResetSubLocation()
        {
            SubLocationList.Clear();

            EnabledSubLocation = false;
        }

        #endregion

        #region Command Implementations

        private void ExecuteLocationSelectedCommand(AutoCompleteObject<Dropdown> location)
        {
            Parent.IncidentFileModel.Location = location;

            Parent.IncidentFileModel.SubLocation = AutoCompleteObject.Default;

            // LoadSubLocationCompleteList sets the same flag on the next line: true for a real id,
            // and false through ResetSubLocation for Guid.Empty.
            EnabledSubLocation = !location.Model.Id.Equals(Guid.Empty);

            LoadSubLocationCompleteList(location.Model.Id);
        }

        private void ExecuteSubLocationSelectedCommand(AutoCompleteObject<Dropdown> subLocation)
        {
            Parent.IncidentFileModel.SubLocation = subLocation;
        }

        private void ExecutePropertySelectedCommand(AutoCompleteObject<Property> property)
        {
            // The comparison must run before PropertyGUID is overwritten, or it would always be
            // false.
            var isChangedProperty = Parent.IncidentFileModel.PropertyGUID != property.Model.Id;

            Parent.IncidentFileModel.PropertyGUID = property.Model.Id;

            Parent.IncidentFileModel.Property = property;
          
            // Re-picking the same property keeps Custom3, Specific, Category, Custom4 and
            // IncidentType, but Location and SubLocation are still cleared below.
            if (isChangedProperty)
            {
                Parent.IncidentFileModel.Custom3 = null;

                Parent.IncidentFileModel.Specific = AutoCompleteObject.Default;
                Parent.IncidentFileModel.Category = AutoCompleteObject.Default;
                Parent.IncidentFileModel.Custom4 = AutoCompleteObject.Default;
                Parent.IncidentFileModel.IncidentType = AutoCompleteObject.Default;

                // The null-conditional call skips the reload when the parent has not set this
                // command.
                Parent.ReloadIncidentFileSpecificDropdownsCommand?.Execute(null);
            }

            // Resets the Location and SubLocation
            Parent.IncidentFileModel.Location = AutoCompleteObject.Default;

            Parent.IncidentFileModel.SubLocation = AutoCompleteObject.Default;

            // Reloads the Location list
            LoadLocationList();

            // Resets the SubLocation
            LoadSubLocationCompleteList(Guid.Empty);
        }

        #endregion

        #region Private Methods

        private bool GetIsReadOnly()
        {
            var globalSetting = _globalSettingsData.GetGlobalSettings();

            // Read-only when the global AllowDirectIncidentCreation setting is false or the parent
            // tab is read-only. For example, a parent that is not read-only with the setting false
            // still gives true.
            var isAllowDailyLogCreationDisabled = globalSetting.AllowDirectIncidentCreation == false;

            var isReadOnly = Parent.IsReadOnly || isAllowDailyLogCreationDisabled;

            return isReadOnly;
        }

        #endregion

    }
}
