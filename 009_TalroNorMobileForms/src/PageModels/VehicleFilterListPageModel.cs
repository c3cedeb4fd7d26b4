/*
 * Searches master vehicles from a filter panel and shows the hits in a paged list. Init fills the
 * color and make pickers and creates blank filters, and the panel then edits
 * CurrentVehicleFilters. Apply, through ExecuteCloseCommand, copies those filters into
 * AppliedVehicleFilters, resets paging and runs SearchVehicles. SearchVehicles reads only that
 * applied copy: a barcode goes to the vehicle barcode search in one request, and anything else
 * goes to the master vehicle search 30 rows at a time, with ToSearchVehicle turning the filters
 * into the query. ExecuteLoadNextPageCommand fetches more pages while the last one came back full,
 * and a barcode scan fills the filters and applies them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Page model for searching master vehicles by plate, VIN, color, make, model and permit, or
    /// by a scanned barcode, page by page; a result opens read-only.
    /// </summary>
    public class VehicleFilterListPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Page size asked of the server; a shorter page ends the paging.
        /// </summary>
        private const int MaxRecordLimit = 30;

        private readonly IMasterVehicleData _masterVehicleData;
        private readonly IVehicleData _vehicleData;
        private readonly IBarcodeScanner _barcodeScanner;

        private ObservableRangeCollection<VehicleModel> _vehicleList = new ObservableRangeCollection<VehicleModel>();
        /// <summary>
        /// The editable filters bound to the panel. The picker commands change this object in
        /// place, while SetDefaultFilters and a Cancel swap in a new instance.
        /// </summary>
        private VehicleFilters _currentVehicleFilters;
        /// <summary>
        /// Holds "Reset" while the panel is shown and "Filter" after ExecuteCloseCommand hides it.
        /// </summary>
        private string _filterAction = "Reset";
        private bool _isFilterVisible = true;
        private bool _isLoading;
        /// <summary>
        /// One-based page number. Each Apply resets it to 1, and ExecuteLoadNextPageCommand
        /// increments it before fetching.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// False until the first Apply, after a barcode search, and after a page shorter than
        /// MaxRecordLimit. While it is false, asking for the next page does nothing.
        /// </summary>
        private bool _hasRecordsToLoad;

        public ObservableRangeCollection<VehicleModel> VehicleList
        {
            get => _vehicleList;
            set
            {
                _vehicleList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Selecting a row opens it and clears the selection, so the same row can be tapped again.
        /// </summary>
        public VehicleModel SelectedVehicle
        {
            get => null;
            set
            {
                if (value != null)
                {
                    PushPageModel<VehicleReadOnlyPageModel>(value);
                }

                RaisePropertyChanged();
            }
        }

        public VehicleFilters CurrentVehicleFilters
        {
            get => _currentVehicleFilters;
            set
            {
                // PropertyChanged is raised only when a different instance is assigned. In-place
                // changes, such as the color and make commands setting a field, do not pass
                // through here.
                if (!ReferenceEquals(_currentVehicleFilters, value))
                {
                    _currentVehicleFilters = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Snapshot taken on Apply; Cancel restores the editable filters from it.
        /// </summary>
        public VehicleFilters AppliedVehicleFilters { get; set; }

        public string FilterAction
        {
            get => _filterAction;
            set
            {
                if (_filterAction != value)
                {
                    _filterAction = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsFilterVisible
        {
            get => _isFilterVisible;
            set
            {
                if (_isFilterVisible != value)
                {
                    _isFilterVisible = value;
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

        public int FieldDefPageId => (int)FieldDefPageEnum.Page.VehicleSearchMain;
        public int FieldDefGroupId => -1;

        public ObservableRangeCollection<AutoCompleteObject> VehicleColorList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> VehicleMakeList { get; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ICommand ToggleFilterCommand { get; }
        public ICommand VehicleColorSelectedCommand { get; }
        public ICommand VehicleMakeSelectedCommand { get; }
        public ICommand BarcodeScanCommand { get; }
        public ICommand LoadNextPageCommand { get; }

        public VehicleFilterListPageModel(IMasterVehicleData masterVehicleData, IVehicleData vehicleData, IBarcodeScanner barcodeScanner)
        {
            _masterVehicleData = masterVehicleData;
            _vehicleData = vehicleData;
            _barcodeScanner = barcodeScanner;

            ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
            CloseCommand = GetTapCommandAsync<string>(ExecuteCloseCommand);
            // These commands write into the current filters object, so SetDefaultFilters must
            // already have run, as Init does it. Before that, CurrentVehicleFilters is null.
            VehicleColorSelectedCommand = GetTapCommand<AutoCompleteObject>(item => CurrentVehicleFilters.VehicleColor = item);
            VehicleMakeSelectedCommand = GetTapCommand<AutoCompleteObject>(item => CurrentVehicleFilters.VehicleMake = item);
            BarcodeScanCommand = GetTapCommandAsync(ExecuteBarcodeScanCommand);
            LoadNextPageCommand = GetTapCommandAsync(ExecuteLoadNextPageCommand);
        }

        /// <summary>
        /// Must run before the page is used. It fills the color and make pickers and creates the
        /// first filters object, which the commands, HasAnyFilter and ToSearchVehicle all read.
        /// </summary>
        public void Init()
        {
            LoadAutoCompleteListValues(VehicleColorList, "C_VehicleColor");
            LoadAutoCompleteListValues(VehicleMakeList, "VehicleMake");
            SetDefaultFilters();
        }

        /// <summary>
        /// When the panel is hidden this shows it again; when it is shown this clears the filters.
        /// </summary>
        public void ExecuteToggleFilterCommand()
        {
            if (!IsFilterVisible)
            {
                FilterAction = "Reset";
                IsFilterVisible = true;
                return;
            }

            // Replaces the editable filters with blanks but leaves AppliedVehicleFilters as it is,
            // so a later Cancel brings the applied filters back.
            SetDefaultFilters();
        }

        /// <summary>
        /// "Cancel" restores the last applied filters; "Apply" needs at least one filled field and
        /// searches from the first page.
        /// </summary>
        public async Task ExecuteCloseCommand(string args)
        {
            if (args == "Apply")
            {
                Analytics.TrackEvent("Vehicle Search Filters Applied");

                if (!HasAnyFilter())
                {
                    WarningToastNotification(NotificationResources.WarningEnterAtLeastOneField);
                    return;
                }

                // The clone keeps the snapshot apart from later edits in the panel. SearchVehicles
                // reads only the snapshot, so paging keeps the applied criteria while the user
                // edits.
                AppliedVehicleFilters = CurrentVehicleFilters.Clone();
                _currentPage = 1;
                // Set to true so paging may continue after the first page; SearchVehicles then
                // sets it again from the result.
                _hasRecordsToLoad = true;

                DisplayLoading("Loading...");
                try
                {
                    await SearchVehicles();
                }
                finally
                {
                    DismissLoading();
                }
            }
            else if (AppliedVehicleFilters != null && !CurrentVehicleFilters.Equals(AppliedVehicleFilters))
            {
                // Reached for any argument other than "Apply". Before the first Apply,
                // AppliedVehicleFilters is null, so nothing is restored.
                CurrentVehicleFilters = AppliedVehicleFilters.Clone();
            }

            // Also reached after a successful Apply. Only the empty-filter warning above keeps the
            // panel open.
            FilterAction = "Filter";
            IsFilterVisible = false;
        }

        /// <summary>
        /// A scan replaces the filters with the barcode alone and searches by it.
        /// </summary>
        public async Task ExecuteBarcodeScanCommand()
        {
            if (!await RequestCameraPermission())
            {
                await DisplayAlert(NotificationResources.PermissionRequired, NotificationResources.PermissionNoAccessCamera, "OK");
                return;
            }

            Analytics.TrackEvent("Vehicle Search Scan Barcode");

            // Blanking the filters first leaves the barcode as the only filled field. HasAnyFilter
            // then passes on the barcode alone, and SearchVehicles takes the barcode branch.
            SetDefaultFilters();
            var result = await _barcodeScanner.Scan();
            // A null result or null Text leaves the barcode null, and the flow ends at the warning
            // below.
            CurrentVehicleFilters.Barcode = result?.Text?.Trim();

            if (string.IsNullOrWhiteSpace(CurrentVehicleFilters.Barcode))
            {
                WarningToastNotification("Enter a Barcode", 3);
                return;
            }

            await ExecuteCloseCommand("Apply");
        }

        private async Task ExecuteLoadNextPageCommand()
        {
            // A barcode search is not paged.
            if (!_hasRecordsToLoad || IsLoading || !string.IsNullOrWhiteSpace(AppliedVehicleFilters?.Barcode))
            {
                return;
            }

            // Incremented before the fetch: after 30 rows on page 1, this asks for page 2.
            _currentPage++;
            IsLoading = true;
            try
            {
                await SearchVehicles();
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task SearchVehicles()
        {
            List<CitationVehicle> vehicles;
            if (!string.IsNullOrWhiteSpace(AppliedVehicleFilters.Barcode))
            {
                // The barcode search returns all its matches at once, so paging stops after it.
                vehicles = await _vehicleData.SearchVehiclesByBarCodeAsync(AppliedVehicleFilters.Barcode.Trim());
                _hasRecordsToLoad = false;
            }
            else
            {
                // With MaxRecordLimit at 30, a page of 30 rows leaves paging on. A page of 12
                // turns it off, and so does a null list, because a null Count compares as false.
                vehicles = await _masterVehicleData.GetMasterVehiclesByVehicleSearchOptions(ToSearchVehicle(AppliedVehicleFilters), MaxRecordLimit, _currentPage);
                _hasRecordsToLoad = vehicles?.Count >= MaxRecordLimit;
            }

            // A null result is treated the same as no rows.
            var vehicleModels = (vehicles ?? new List<CitationVehicle>()).Select(v => v.ToVehicleModel()).ToList();

            // Later pages are appended to the shown list. An empty later page only tells the user
            // there is nothing more.
            if (_currentPage > 1)
            {
                if (vehicleModels.Count == 0)
                {
                    InfoToastNotification(NotificationResources.InfoNoMoreRecordsAvailable, 3);
                }

                RunOnUiThread(() => VehicleList.AddRange(vehicleModels));
                return;
            }

            if (vehicleModels.Count == 0)
            {
                WarningToastNotification("No Results", 3);
            }

            // The first page replaces the whole collection through the setter, so earlier results
            // are dropped. Both list updates go through RunOnUiThread because they follow awaited
            // service calls.
            RunOnUiThread(() => VehicleList = new ObservableRangeCollection<VehicleModel>(vehicleModels));
        }

        private bool HasAnyFilter()
        {
            var filters = CurrentVehicleFilters;
            // Color and make count as filters only when their id is above 0. A null object
            // compares as false.
            return !string.IsNullOrWhiteSpace(filters.Plate)
                || !string.IsNullOrWhiteSpace(filters.Vin)
                || !string.IsNullOrWhiteSpace(filters.Model)
                || !string.IsNullOrWhiteSpace(filters.PermitNumber)
                || !string.IsNullOrWhiteSpace(filters.Barcode)
                || filters.VehicleColor?.AutoCompleteObjectId > 0
                || filters.VehicleMake?.AutoCompleteObjectId > 0;
        }

        /// <summary>
        /// Blank fields are left unset so they do not narrow the search.
        /// </summary>
        private static CitationVehicle ToSearchVehicle(VehicleFilters filters)
        {
            var vehicle = new CitationVehicle
            {
                Plate = string.IsNullOrWhiteSpace(filters.Plate) ? null : filters.Plate.Trim(),
                Vin = string.IsNullOrWhiteSpace(filters.Vin) ? null : filters.Vin.Trim(),
                Model = string.IsNullOrWhiteSpace(filters.Model) ? null : filters.Model.Trim(),
                PermitNumber = string.IsNullOrWhiteSpace(filters.PermitNumber) ? null : filters.PermitNumber.Trim()
            };

            // An unselected color or make leaves the id as CitationVehicle sets it by default.
            if (filters.VehicleColor?.AutoCompleteObjectId > 0)
            {
                vehicle.VehicleColorId = filters.VehicleColor.AutoCompleteObjectId;
            }

            if (filters.VehicleMake?.AutoCompleteObjectId > 0)
            {
                vehicle.VehicleMakeId = filters.VehicleMake.AutoCompleteObjectId;
            }

            return vehicle;
        }

        private void SetDefaultFilters()
        {
            // Strings start empty rather than null, and both pickers start at
            // AutoCompleteObject.Default. Each call assigns a new instance, so the setter raises
            // PropertyChanged.
            CurrentVehicleFilters = new VehicleFilters
            {
                Plate = string.Empty,
                Vin = string.Empty,
                Model = string.Empty,
                PermitNumber = string.Empty,
                Barcode = string.Empty,
                VehicleColor = AutoCompleteObject.Default,
                VehicleMake = AutoCompleteObject.Default
            };
        }
    }
}
