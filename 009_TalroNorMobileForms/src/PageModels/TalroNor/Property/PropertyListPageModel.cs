/*
 * Runs a report's property tab, reading the report from an IReportTabbedPageModel reached through
 * PreviousPageModel. Init mirrors the report's group, number and property collection, then
 * subscribes to group and report-model change events so they stay current. The tab label comes
 * from the property sub-report type and is cut by device size. Adding builds a property tied to
 * the report and the current user, wraps it with the group through the factory, asks the server
 * for a barcode when online, and opens the detail page; tapping an item opens that same page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Enums;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Property
{
    /// <summary>
    /// Page model for a report's property tab: the parent report's property items, opening one or
    /// adding a new one.
    /// </summary>
    public class PropertyListPageModel : TalroNorBasePageModel
    {
        private readonly ISubReportTypeData _subReportTypeData;
        private readonly IPropertyModelFactory _propertyModelFactory;
        private readonly IPropertyData _propertyData;

        private int _groupId;
        private string _groupName;
        private string _reportNumber;
        private string _propertyListTabName;
        /// <summary>
        /// Starts empty until Init sets it to the report's own Properties collection, so the two
        /// share one instance and changes to the items show on both.
        /// </summary>
        private ObservableRangeCollection<PropertyModel> _propertyList = new ObservableRangeCollection<PropertyModel>();

        /// <summary>
        /// This setter, like the three that follow it, raises a change only when the value differs.
        /// </summary>
        public int GroupId
        {
            get => _groupId;
            set
            {
                if (_groupId != value)
                {
                    _groupId = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string GroupName
        {
            get => _groupName;
            set
            {
                if (_groupName != value)
                {
                    _groupName = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string ReportNumber
        {
            get => _reportNumber;
            set
            {
                if (_reportNumber != value)
                {
                    _reportNumber = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string PropertyListTabName
        {
            get => _propertyListTabName;
            set
            {
                if (_propertyListTabName != value)
                {
                    _propertyListTabName = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ObservableRangeCollection<PropertyModel> PropertyList
        {
            get => _propertyList;
            set
            {
                // A reference comparison, so assigning the same collection again raises nothing.
                if (_propertyList != value)
                {
                    _propertyList = value;
                    RaisePropertyChanged();
                }
            }
        }

        public int FieldDefPageId => (int)FieldDefPageEnum.Page.PropertySingle;

        public ICommand AddPropertyCommand { get; }
        public ICommand PropertyClickedCommand { get; }

        public IReportModel ReportModel => Parent.ReportModel;

        /// <summary>
        /// An "as" cast: it is null when the previous page model is another type, and then
        /// ReportModel and Init throw NullReferenceException.
        /// </summary>
        public IReportTabbedPageModel Parent => PreviousPageModel as IReportTabbedPageModel;

        public PropertyListPageModel(
            ISubReportTypeData subReportTypeData,
            IPropertyModelFactory propertyModelFactory,
            IPropertyData propertyData)
        {
            _subReportTypeData = subReportTypeData;
            _propertyModelFactory = propertyModelFactory;
            _propertyData = propertyData;

            AddPropertyCommand = GetTapCommandAsync(ExecuteAddPropertyCommand);
            PropertyClickedCommand = GetTapCommandAsync<PropertyModel>(ExecutePropertyClickedCommand);
        }

        public void Init()
        {
            // Runs first so that GroupId is set before the tab name lookup.
            SetGroupAndTabName();

            PropertyList = Parent.ReportModel.Properties;
            // Keeps the group and tab name current after Init. HandleReportModelChanged subscribes
            // the same handler on each new report model it receives.
            Parent.ReportModel.GroupChanged += HandleGroupChanged;
            Parent.ReportModelChanged += HandleReportModelChanged;
        }

        private void SetGroupAndTabName()
        {
            GroupId = Parent.ReportModel.GroupId;
            GroupName = Parent.ReportModel.GroupName;
            ReportNumber = Parent.ReportModel.ReportNumber;

            // Looks up the property sub-report type for this report type and group in the cache,
            // falling back to a default labelled "Property" when none is cached.
            var subReportType = _subReportTypeData.GetSubReportTypeByIdFromCache((int)SubReportType.Property, (int)Parent.ReportModel.ReportType, GroupId)
                ?? _subReportTypeData.DefaultSubReportType("Property");

            // Long labels are cut to fit the tab, as on the contact tab.
            var maxStringLen = Device.Idiom == TargetIdiom.Phone ? 12 : 18;
            // On a phone the limit is 12: "Recovered Property" (18 characters) becomes its first 9
            // characters plus "...", giving "Recovered...". On a tablet the limit is 18, so the
            // same label stays unchanged.
            PropertyListTabName = subReportType.CustomLabel.Length > maxStringLen
                ? $"{subReportType.CustomLabel.Substring(0, maxStringLen - 3)}..."
                : subReportType.CustomLabel;
        }

        private void HandleReportModelChanged(object sender, EventArgs e)
        {
            ReportNumber = Parent.ReportModel.ReportNumber;
            // The list is taken from the new report model, so the tab shows that report's items.
            PropertyList = Parent.ReportModel.Properties;
            Parent.ReportModel.GroupChanged += HandleGroupChanged;
        }

        private void HandleGroupChanged(object sender, EventArgs e)
        {
            // Runs again because the sub-report type lookup, and so the tab label, depends on the
            // group.
            SetGroupAndTabName();

            // The items take the report's group, whose code lists they are shown with.
            foreach (var property in PropertyList)
            {
                property.GroupId = GroupId;
            }
        }

        private async Task ExecutePropertyClickedCommand(PropertyModel property)
        {
            // A null tap argument opens nothing.
            if (property is not null)
            {
                await PushPageModelAsync<PropertyDetailPageModel>(property);
            }
        }

        private async Task ExecuteAddPropertyCommand()
        {
            Analytics.TrackEvent("Property Add Tapped");

            // A new item belongs to the report and is recorded by the current user, as "Save & Add
            // New" on the detail page does it.
            var propertyDto = new TELRETIA.Portable.DTO.Property.Property
            {
                ReportId = Guid.Parse(ReportModel.ReportId),
                Recorder = CurrentUserId
            };

            // The factory receives the report's current group, the same group HandleGroupChanged
            // gives existing items.
            var propertyModel = _propertyModelFactory.Create(propertyDto, GroupId);

            // Barcode generation needs the server.
            if (!OfflineManager.IsOfflineMode)
            {
                // In offline mode the model keeps whatever BarcodeUpc the factory gave it.
                propertyModel.BarcodeUpc = await _propertyData.GenerateBarcodeIfGroupEnabled(GroupId);
            }

            await PushPageModelAsync<PropertyDetailPageModel>(propertyModel);
        }
    }
}
