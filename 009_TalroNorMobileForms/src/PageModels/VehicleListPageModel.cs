/*
 * Shows the vehicles of the report held by the tabbed page that pushed this one, and opens or adds
 * a vehicle. Init reads the report's group, number and vehicle collection from Parent and names
 * the tab from the vehicle sub-report type. It also listens for group changes and for the report
 * model being replaced. Tapping a vehicle pushes the vehicle page with it. Add creates a vehicle
 * for this report and the current user, wraps it through the factory and pushes the same page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Page model for a report's vehicle tab: the parent report's vehicles, opening one or adding a
    /// new one.
    /// </summary>
    public class VehicleListPageModel : TalroNorBasePageModel
    {
        private readonly ISubReportTypeData _subReportTypeData;
        private readonly IVehicleModelFactory _vehicleModelFactory;

        private int _groupId;
        private string _groupName;
        private string _reportNumber;
        private string _vehicleListTabName;
        private bool _isLoading;
        /// <summary>
        /// Init replaces this with the report model's own Vehicles collection, so additions to the
        /// report show here without copying.
        /// </summary>
        private ObservableRangeCollection<VehicleModel> _vehicleList = new ObservableRangeCollection<VehicleModel>();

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

        public string VehicleListTabName
        {
            get => _vehicleListTabName;
            set
            {
                if (_vehicleListTabName != value)
                {
                    _vehicleListTabName = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ObservableRangeCollection<VehicleModel> VehicleList
        {
            get => _vehicleList;
            set
            {
                if (_vehicleList != value)
                {
                    _vehicleList = value;
                    RaisePropertyChanged();
                }
            }
        }

        public int FieldDefPageId => (int)FieldDefPageEnum.Page.VehicleSingle;

        public ICommand AddVehicleCommand { get; }
        public ICommand VehicleTappedCommand { get; }

        /// <summary>
        /// Both properties read PreviousPageModel, so they work only when this page was pushed from
        /// an IReportTabbedPageModel; otherwise Parent is null.
        /// </summary>
        public IReportModel ReportModel => Parent.ReportModel;

        public IReportTabbedPageModel Parent => PreviousPageModel as IReportTabbedPageModel;

        public VehicleListPageModel(ISubReportTypeData subReportTypeData, IVehicleModelFactory vehicleModelFactory)
        {
            _subReportTypeData = subReportTypeData;
            _vehicleModelFactory = vehicleModelFactory;

            AddVehicleCommand = GetTapCommandAsync(ExecuteAddVehicleCommand);
            VehicleTappedCommand = GetTapCommandAsync<VehicleModel>(ExecuteVehicleTappedCommand);
        }

        /// <summary>
        /// Must run after the page is pushed, because every step goes through Parent.
        /// </summary>
        public void Init()
        {
            SetGroupAndTabName();

            VehicleList = Parent.ReportModel.Vehicles;
            // A group change redoes the tab name, and a replaced report model rebinds the list
            // through HandleReportModelChanged.
            Parent.ReportModel.GroupChanged += HandleGroupChanged;
            Parent.ReportModelChanged += HandleReportModelChanged;
        }

        private void SetGroupAndTabName()
        {
            GroupId = Parent.ReportModel.GroupId;
            GroupName = Parent.ReportModel.GroupName;
            ReportNumber = Parent.ReportModel.ReportNumber;

            // Looks up the vehicle sub-report type for this report type and group, and falls back
            // to the default one named "Vehicle".
            var subReportType = _subReportTypeData.GetSubReportTypeByIdFromCache((int)SubReportType.Vehicle, (int)Parent.ReportModel.ReportType, GroupId)
                ?? _subReportTypeData.DefaultSubReportType("Vehicle");

            // Long labels are cut to fit the tab, as on the contact tab.
            var maxStringLen = Device.Idiom == TargetIdiom.Phone ? 12 : 18;
            // On a phone the limit is 12. A 15-character label keeps its first 9 characters plus
            // "...", 12 in all, while a 12-character label is shown whole.
            VehicleListTabName = subReportType.CustomLabel.Length > maxStringLen
                ? $"{subReportType.CustomLabel.Substring(0, maxStringLen - 3)}..."
                : subReportType.CustomLabel;
        }

        private void HandleReportModelChanged(object sender, EventArgs e)
        {
            // The tabbed page has swapped in a new report model. The number and list are read from
            // it, and its GroupChanged is subscribed because the earlier subscription belongs to
            // the previous model.
            ReportNumber = Parent.ReportModel.ReportNumber;
            VehicleList = Parent.ReportModel.Vehicles;
            Parent.ReportModel.GroupChanged += HandleGroupChanged;
        }

        private void HandleGroupChanged(object sender, EventArgs e)
        {
            SetGroupAndTabName();
        }

        private async Task ExecuteVehicleTappedCommand(VehicleModel vehicle)
        {
            // A null tap does nothing.
            if (vehicle is not null)
            {
                await PushPageModelAsync<VehicleTabbedPageModel>(vehicle);
            }
        }

        private async Task ExecuteAddVehicleCommand()
        {
            Analytics.TrackEvent("Vehicle Add Tapped");

            // A new vehicle belongs to the report and is recorded by the current user, as "Save &
            // Add New" on the vehicle page does it.
            var vehicle = new TELRETIA.Portable.DTO.Vehicle.Vehicle { ReportId = Guid.Parse(ReportModel.ReportId), Recorder = CurrentUserId };
            // ReportId must parse as a GUID, or Guid.Parse above throws. The factory builds the
            // model in this report's current group.
            var vehicleModel = _vehicleModelFactory.Create(vehicle, GroupId);

            await PushPageModelAsync<VehicleTabbedPageModel>(vehicleModel);
        }
    }
}
