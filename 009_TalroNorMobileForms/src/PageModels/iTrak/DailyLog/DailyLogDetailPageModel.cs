/*
 * Fills the pickers of a daily log's details tab and keeps them consistent. Each choice is written
 * into the DailyLogModel of the tabbed page that pushed this one. Init lists the properties the
 * user may create logs for, then loads the location and topic lists for the log's property and
 * department. Sub locations depend on the chosen location, and locations and topics depend on the
 * property. Picking a different property clears location, sub location and topic and reloads the
 * lists; picking a location clears the sub location and reloads its list.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    /// <summary>
    /// The details tab of a daily log: property, dates, location, topic and texts, edited in the
    /// tabbed page's DailyLogModel. The dropdown lists are scoped to the log's property and
    /// department.
    /// </summary>
    public class DailyLogDetailPageModel : ITrakBasePageModel
    {
        private readonly IDropdownData _dropdownData;
        private readonly IUserPermissionData _userPermissionData;

        private bool _enabledSubLocation;

        /// <summary>
        /// A direct cast: this page must be pushed from an IDailyLogTabbedPageModel, or reading
        /// Parent throws InvalidCastException.
        /// </summary>
        public IDailyLogTabbedPageModel Parent => (IDailyLogTabbedPageModel)PreviousPageModel;

        public bool EnabledSubLocation
        {
            get => _enabledSubLocation;
            set
            {
                // Raises PropertyChanged on every set, even when the value is unchanged.
                _enabledSubLocation = value;
                RaisePropertyChanged(nameof(EnabledSubLocation));
            }
        }

        public ObservableRangeCollection<AutoCompleteObject> PropertyList { get; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> LocationList { get; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> SubLocationList { get; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> TopicList { get; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ICommand PropertySelectedCommand { get; }

        public ICommand LocationSelectedCommand { get; }

        public ICommand SubLocationSelectedCommand { get; }

        public ICommand TopicSelectedCommand { get; }

        public DailyLogDetailPageModel(IDropdownData dropdownData, IUserPermissionData userPermissionData)
        {
            _dropdownData = dropdownData;
            _userPermissionData = userPermissionData;

            PropertySelectedCommand = GetTapCommand<AutoCompleteObject<Property>>(ExecutePropertySelectedCommand);
            LocationSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteLocationSelectedCommand);
            SubLocationSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteSubLocationSelectedCommand);
            TopicSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteTopicSelectedCommand);
        }

        public void Init()
        {
            // Offers only the properties where the user may create daily logs, each with object id
            // 0 and sorted by name.
            PropertyList.ReplaceRange(_userPermissionData.GetPropertiesWithCreatePermission(ITrakModuleType.DailyLog)
                .Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, x.Id.ToString()))
                .OrderBy(x => x.AutoCompleteObjectText));

            LoadPropertyDropdowns();
        }

        private void LoadPropertyDropdowns()
        {
            // The "Location" and "Subject" lists reload for the log's current property and
            // department; the "Subject" entries fill the topic picker.
            LocationList.ReplaceRange(GetDropdowns("Location"));
            TopicList.ReplaceRange(GetDropdowns("Subject"));

            // Sub locations belong to a location: they load only for a location from the list.
            if (Parent.DailyLogModel.Location is AutoCompleteObject<Dropdown> location)
            {
                LoadSubLocationList(location.Model.Id);
            }
            else
            {
                LoadSubLocationList(Guid.Empty);
            }
        }

        private void LoadSubLocationList(Guid locationId)
        {
            // Guid.Empty means no location, which disables and empties the sub-location picker.
            EnabledSubLocation = locationId != Guid.Empty;

            if (!EnabledSubLocation)
            {
                SubLocationList.Clear();
                return;
            }

            SubLocationList.ReplaceRange(GetDropdowns("Sublocation", locationId));
        }

        /// <summary>
        /// parentId stays null for top-level lists and carries the location id for sub locations.
        /// Each entry gets object id -1 and the list is sorted by text.
        /// </summary>
        private IOrderedEnumerable<AutoCompleteObject<Dropdown>> GetDropdowns(string type, Guid? parentId = null)
        {
            var model = Parent.DailyLogModel;

            return _dropdownData.GetByType(type, model.PropertyGUID, model.DepartmentGUID, parentId)
                .Select(x => new AutoCompleteObject<Dropdown>(x.Value, -1, x, x.Id.ToString()))
                .OrderBy(x => x.AutoCompleteObjectText);
        }

        private void ExecutePropertySelectedCommand(AutoCompleteObject<Property> property)
        {
            var model = Parent.DailyLogModel;
            // Compared before assigning, so picking the same property again keeps the location,
            // sub location and topic.
            var isChangedProperty = model.PropertyGUID != property.Model.Id;

            model.PropertyGUID = property.Model.Id;
            model.Property = property;

            // Locations and topics belong to a property: another property clears them.
            if (isChangedProperty)
            {
                model.Location = AutoCompleteObject.Default;
                model.SubLocation = AutoCompleteObject.Default;
                model.TopicSelect = AutoCompleteObject.Default;
                model.Topic = null;

                LoadPropertyDropdowns();
            }
        }

        private void ExecuteLocationSelectedCommand(AutoCompleteObject<Dropdown> location)
        {
            Parent.DailyLogModel.Location = location;
            // A new location makes the old sub location invalid, so it is reset before the sub
            // list reloads for the new id.
            Parent.DailyLogModel.SubLocation = AutoCompleteObject.Default;

            LoadSubLocationList(location.Model.Id);
        }

        private void ExecuteSubLocationSelectedCommand(AutoCompleteObject<Dropdown> subLocation)
        {
            Parent.DailyLogModel.SubLocation = subLocation;
        }

        private void ExecuteTopicSelectedCommand(AutoCompleteObject<Dropdown> topic)
        {
            // TopicSelect holds the picked item, and Topic holds its text.
            Parent.DailyLogModel.TopicSelect = topic;
            Parent.DailyLogModel.Topic = topic.AutoCompleteObjectText;
        }
    }
}
