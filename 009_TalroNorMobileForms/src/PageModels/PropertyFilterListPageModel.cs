/*
 * Drives a property search screen: you build a set of filters, run a paged server query, and open
 * a result. Init fills the picker lists from cached dictionaries and dispositions, sets the
 * barcode button label and starts CurrentPropertyFilters empty. The pickers, the toggle and the
 * barcode scan all edit CurrentPropertyFilters. CloseCommand's "Apply" copies the current filters
 * into AppliedPropertyFilters, resets paging and loads page 1, while "Cancel" restores the last
 * applied filters. LoadNextPageCommand then appends later pages until _hasRecordsToLoad turns
 * false.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using Prirotix.Mobile.Forms;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.Common;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalroNor.Mobile.Forms.PageModels
{
    [ExcludeFromCodeCoverage]
    public class PropertyFilterListPageModel : TalroNorBasePageModel
    {
        private readonly IDictionaryData _dictionaries;
        private readonly IFieldDefFieldData _fieldDefFieldData;
        private readonly IPropertyData _propertyData;
        private readonly IBarcodeScanner _barcodeScanner;
        private readonly IDispositionData _dispositionData;
        
        /// <summary>
        /// Guards ExecuteLoadNextPageCommand against overlapping fetches; it is set before the
        /// fetch and cleared on the UI thread afterwards.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// One-based page sent to the server. It is incremented before each next-page fetch and
        /// reset to 1 on every Apply.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Read through HasRecordsToLoad by LoadNextPageCommand. Only
        /// GetFilteredPropertiesFromServer sets it false, and Apply sets it back to true.
        /// </summary>
        private bool _hasRecordsToLoad = true;

        /// <summary>
        /// Filters being edited in the panel. Cancel compares them with AppliedPropertyFilters to
        /// decide whether to roll them back.
        /// </summary>
        private PropertyFilters _currentPropertyFilters;
        private PropertyModel _selectedProperty;

        /// <summary>
        /// The panel starts open with action "Reset". Each time the panel closes, FilterAction
        /// becomes "Filter", and reopening it sets "Reset" again.
        /// </summary>
        private bool _isFilterVisible = true;
        private string _barcodeScanButtonFieldDefText;
        private string _filterAction = "Reset";
        private ObservableRangeCollection<PropertyModel> _propertyList = new ObservableRangeCollection<PropertyModel>();

        /// <summary>
        /// Picker sources. The Init...AutoComplete methods rebuild them from cache, and the color,
        /// type, category and ownership lists begin with AutoCompleteObject.Default.
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> PropertyColorList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> PropertyDispositionList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> PropertyTypeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> PropertyCategoryList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> UcrPropertyCodeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> PropertyOwnershipList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        public PropertyFilterListPageModel(
            IDictionaryData dictionaries,
            IFieldDefFieldData fieldDefFieldData,
            IPropertyData propertyData,
            IBarcodeScanner barcodeScanner,
            IDispositionData dispositionData)
        {
            _dictionaries = dictionaries;
            _fieldDefFieldData = fieldDefFieldData;
            _propertyData = propertyData;
            _barcodeScanner = barcodeScanner;
            _dispositionData = dispositionData;
            
            ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
            // Takes "Cancel" or "Apply" as the command parameter; any other string does nothing in
            // ExecuteCloseCommand.
            CloseCommand = GetTapCommand<string>(async e => await ExecuteCloseCommand(e));
            PropertyColorSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyColorSelectedCommand);
            PropertyTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyTypeSelectedCommand);
            PropertyCategorySelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyCategorySelectedCommand);
            PropertyOwnershipSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyOwnershipSelectedCommand);
            PropertyDispositionSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertyDispositionSelectedCommand);
            BarcodeScanCommand = GetTapCommandAsync(ExecuteBarcodeScanCommand);
            // HasRecordsToLoad is passed as a method, not a value, so the helper reads the current
            // _hasRecordsToLoad each time it asks.
            LoadNextPageCommand = GetTapCommandAsync(ExecuteLoadNextPageCommand, HasRecordsToLoad);
        }

        public string BarcodeScanButtonFieldDefText
        {
            get => _barcodeScanButtonFieldDefText;
            set
            {
                if (_barcodeScanButtonFieldDefText == value)
                {
                    return;
                }
                _barcodeScanButtonFieldDefText = value;
                RaisePropertyChanged(nameof(BarcodeScanButtonFieldDefText));
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value)
                {
                    return;
                }
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        private bool HasRecordsToLoad() => _hasRecordsToLoad;

        /// <summary>
        /// Page id used to look up the cached field label for the barcode button.
        /// </summary>
        public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.PropertySearch;

        public int FieldDefGroupId => -1;

        public ObservableRangeCollection<PropertyModel> PropertyList
        {
            // Recreates an empty collection if the field was ever set to null, so bindings never
            // see null.
            get => _propertyList ?? (_propertyList = new ObservableRangeCollection<PropertyModel>());
            set
            {
                // Raises a notification even when the same instance is assigned. Page 1 results
                // replace the collection through this setter, while later pages are appended to
                // it.
                _propertyList = value;
                RaisePropertyChanged(nameof(PropertyList));
            }
        }

        public bool IsFilterVisible
        {
            get => _isFilterVisible;
            set
            {
                if (_isFilterVisible == value)
                {
                    return;
                }
                _isFilterVisible = value;
                RaisePropertyChanged(nameof(IsFilterVisible));
            }
        }

        public string FilterAction
        {
            get => _filterAction;
            set
            {
                if (_filterAction == value)
                {
                    return;
                }
                _filterAction = value;
                RaisePropertyChanged(nameof(FilterAction));
            }
        }

        public PropertyFilters CurrentPropertyFilters
        {
            get => _currentPropertyFilters;
            set
            {
                if (_currentPropertyFilters == value)
                {
                    return;
                }
                _currentPropertyFilters = value;
                RaisePropertyChanged(nameof(CurrentPropertyFilters));
            }
        }

        /// <summary>
        /// Null until the first successful Apply validation. Cancel leaves the current edits in
        /// place while it is still null.
        /// </summary>
        public PropertyFilters AppliedPropertyFilters { get; set; }

        public PropertyModel SelectedProperty
        {
            get => _selectedProperty;
            set
            {
                // Acts as a tap trigger: it navigates, then resets to null and notifies, so the
                // bound list is left with no selection.
                _selectedProperty = value;
                ExecuteSelectedPropertyCommand(_selectedProperty);
                _selectedProperty = null;
                RaisePropertyChanged (nameof (SelectedProperty) );
            }
        }

        public ICommand ToggleFilterCommand { get; private set; }
        public ICommand PropertyColorSelectedCommand { get; private set; }
        public ICommand PropertyTypeSelectedCommand { get; private set; }
        public ICommand PropertyCategorySelectedCommand { get; private set; }
        public ICommand PropertyOwnershipSelectedCommand { get; private set; }
        public ICommand PropertyDispositionSelectedCommand { get; private set; }
        public ICommand BarcodeScanCommand { get; private set; }
        public ICommand LoadNextPageCommand { get; private set; }

        /// <summary>
        /// Must run before any picker, toggle, close or scan command, because
        /// CurrentPropertyFilters stays null until SetDefaultFilters and those handlers dereference
        /// it.
        /// </summary>
        public void Init()
        {
            InitPropertyColorAutoComplete();
            InitPropertyTypeAutoComplete();
            InitPropertyCategoryAutoComplete();
            InitPropertyOwnershipAutoComplete();
            InitPropertyDispositionAutoComplete();
            SetBarcodeScanButtonFieldDefText();
            SetDefaultFilters();
        }

        /// <summary>
        /// Values passed back from pages pushed from here are ignored.
        /// </summary>
        public override void ReverseInit(object value) {}

        public void ExecuteSelectedPropertyCommand(PropertyModel model)
        {
            // The null that the SelectedProperty setter stores back is never navigated.
            if (model == null)
            {
                return;
            }
            
            DisplayLoading("Loading...");
            PushPageModel<PropertyReadOnlyPageModel>(model);
            // PushPageModel is not awaited, so the loading indicator only covers starting the
            // navigation.
            DismissLoading();
            
        }

        /// <summary>
        /// Like the four handlers below, this only changes CurrentPropertyFilters; no search runs
        /// until Apply.
        /// </summary>
        public void ExecutePropertyColorSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            
            CurrentPropertyFilters.PropertyColor = selectedItem;
            
            DismissLoading();
        }
        
        public void ExecutePropertyTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            
            CurrentPropertyFilters.PropertyType = selectedItem;
            
            DismissLoading();
        }
        
        public void ExecutePropertyCategorySelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            
            CurrentPropertyFilters.PropertyCategory = selectedItem;
            
            DismissLoading();
        }
        
        public void ExecutePropertyOwnershipSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            
            CurrentPropertyFilters.PropertyOwnership = selectedItem;
            
            DismissLoading();
        }
        
        public void ExecutePropertyDispositionSelectedCommand(AutoCompleteObject selectedItem)
        {
            DisplayLoading("Loading...");
            
            CurrentPropertyFilters.PropertyDisposition = selectedItem;
            
            DismissLoading();
        }

        public async Task ExecuteLoadNextPageCommand()
        {
            // A tap during a fetch is dropped before the page number changes.
            if (IsLoading)
            {
                return;
            }
            // Advances the page before the request. From page 1 the next call asks the server for
            // page 2.
            _currentPage++;
                
            IsLoading = true;
            
            try
            {
                await GetFilteredPropertiesFromServer();
            }
            catch (Exception)
            {
                ErrorToastNotification("Error loading properties from server", 3);
            }
            finally
            {
                // Cleared on the UI thread whether or not the fetch failed, so later pages can
                // load again.
                RunOnUiThread(() =>
                {
                    IsLoading = false;
                });
            }
        }

        private void SetBarcodeScanButtonFieldDefText()
        {
            // Looks up the configured label for the barcode field. If none is found it falls back,
            // so the button reads "Scan Barcode Number & Search".
            var mobileFieldConfig = _fieldDefFieldData.
                GetMobileFieldConfigByIdFromCache("tbBarcodeNumber",FieldDefPageId,-1);
            var tbFieldDefLabel = mobileFieldConfig != null ? mobileFieldConfig.Name : "Barcode Number";
            BarcodeScanButtonFieldDefText = $"Scan {tbFieldDefLabel} & Search";
        }

        private List<AutoCompleteObject> GenerateAutoCompleteList(string dictionaryName)
        {
            // Parent id -1 is passed to the cache lookup, and the rows are copied into a local
            // list first.
            var parentId = -1;
            var dictionariesCache = new List<DictionaryRowSQLite>();
            dictionariesCache.AddRange(_dictionaries.GetDictionariesCache(parentId, dictionaryName,false));
            // Each dictionary row becomes an item with its Value as text and its Id as id, sorted
            // alphabetically by text.
            var dictionariesAutoCompleteList = dictionariesCache.Select(d => new AutoCompleteObject(d.Value, d.Id, "")).OrderBy(d => d.AutoCompleteObjectText).ToList();
            return dictionariesAutoCompleteList;
        }

        private void InitPropertyColorAutoComplete()
        {
            //refresh autocomplete
            PropertyColorList.Clear();
            // The Default first entry stands for "no choice" and matches the defaults in
            // GetEmptyFilters, so picking it leaves the filter counted as empty.
            PropertyColorList.Add(AutoCompleteObject.Default);

            var autoCompletePropertyColors = GenerateAutoCompleteList("C_PropertyColor");
            PropertyColorList.AddRange(autoCompletePropertyColors);
        }

        private void InitPropertyCategoryAutoComplete()
        {
            //refresh autocomplete
            PropertyCategoryList.Clear();
            PropertyCategoryList.Add(AutoCompleteObject.Default);

            var autoCompletePropertyCategories = GenerateAutoCompleteList("C_PropertyCategory");
            PropertyCategoryList.AddRange(autoCompletePropertyCategories);
        }

        private void InitPropertyTypeAutoComplete()
        {
            //refresh autocomplete
            PropertyTypeList.Clear();
            PropertyTypeList.Add(AutoCompleteObject.Default);

            var autoCompletePropertyTypes = GenerateAutoCompleteList("C_PropertyType");
            PropertyTypeList.AddRange(autoCompletePropertyTypes);
        }

        private void InitPropertyOwnershipAutoComplete()
        {
            //refresh autocomplete
            PropertyOwnershipList.Clear();
            PropertyOwnershipList.Add(AutoCompleteObject.Default);

            var autoCompletePropertyOwnerships = GenerateAutoCompleteList("Ownership");
            PropertyOwnershipList.AddRange(autoCompletePropertyOwnerships);
        }

        private void InitPropertyDispositionAutoComplete()
        {
            // Unlike the other pickers, this list gets no Default entry.
            var typeId = -1;
            if (PropertyDispositionList.Count > 0)
            {
                PropertyDispositionList.Clear();
            }

            var dispositions = _dispositionData.GetDispositionsCache(typeId, 135);
            // x.ID.Value requires every cached disposition row to carry an ID; a null ID would
            // throw here.
            var dispositionAutoCompleteList = dispositions.Select(x => new AutoCompleteObject(x.Value, x.ID.Value, "")).OrderBy(x => x.AutoCompleteObjectText).ToList();
            PropertyDispositionList.AddRange(dispositionAutoCompleteList);
        }

        private void SetDefaultFilters()
        {
            CurrentPropertyFilters = GetEmptyFilters();
        }

        /// <summary>
        /// Builds a new instance on each call, so the reset filters and the comparison baseline in
        /// FilterNotSelected never share state with edited filters.
        /// </summary>
        private PropertyFilters GetEmptyFilters()
        {
            return new PropertyFilters
            {
                SerialNumber = string.Empty,
                Brand = string.Empty,
                Model = string.Empty,
                BarcodeUpc = string.Empty,
                Description = string.Empty,
                PropertyReferenceNo = string.Empty,
                PropertyType = AutoCompleteObject.Default,
                PropertyCategory = AutoCompleteObject.Default,
                PropertyDisposition = AutoCompleteObject.Default,
                PropertyOwnership = AutoCompleteObject.Default,
                PropertyColor = AutoCompleteObject.Default
            };
        }

        private void ExecuteToggleFilterCommand()
        {
            // When the panel is hidden, the button reopens it. When the panel is open, the same
            // button clears the filters without closing the panel.
            if (!IsFilterVisible)
            {
                FilterAction = "Reset";
                IsFilterVisible = true;
                return;
            }
            
            SetDefaultFilters();
        }

        private async Task ExecuteCloseCommand(string args)
        {
            if (args == "Cancel")
            {
                // Rolls back only when an applied set exists and differs. The clone keeps later
                // edits from changing AppliedPropertyFilters.
                if (AppliedPropertyFilters != null
                    && !CurrentPropertyFilters.Equals(AppliedPropertyFilters))
                {
                    CurrentPropertyFilters = AppliedPropertyFilters.Clone();
                }

                RunOnUiThread(() =>
                {
                    FilterAction = "Filter";
                    IsFilterVisible = false;
                });
            }
            else if (args == "Apply")
            {
                // Tracked before validation, so rejected empty searches are counted as well.
                Analytics.TrackEvent("Property Search Filters Applied");
                
                // Refuses to search when every field still equals the empty baseline.
                if (FilterNotSelected())
                {
                    WarningToastNotification("Please enter a value in at least one field",3);
                    return;
                }

                // Snapshots the filters before the request, so a later Cancel restores this set
                // even if the fetch fails.
                AppliedPropertyFilters = CurrentPropertyFilters.Clone();
                    
                DisplayLoading("Loading...");
                    
                // Resets paging for the new search. The field is replaced without notification,
                // but the page-1 result is assigned through the PropertyList setter.
                _hasRecordsToLoad = true;
                _currentPage = 1;
                _propertyList = new ObservableRangeCollection<PropertyModel>();
                try
                {
                    await GetFilteredPropertiesFromServer();
                }
                catch (Exception)
                {
                    ErrorToastNotification("Error loading properties from server", 3);
                    // On failure the panel stays open; the finally block still dismisses the
                    // loading indicator first.
                    return;
                }
                finally
                {
                    DismissLoading();
                }
                    
                RunOnUiThread(() =>
                {
                    FilterAction = "Filter";
                    IsFilterVisible = false;
                });
                
            }
        }

        private bool FilterNotSelected()
        {
            // Relies on PropertyFilters.Equals to compare every field with a fresh empty set.
            var emptyFilter = GetEmptyFilters();
            if (emptyFilter.Equals(CurrentPropertyFilters))
            {
                return true;
            }
            return false;
        }
        
        private async Task ExecuteBarcodeScanCommand()
        {
            // Clears all filters first, so the search runs on the scanned barcode alone.
            SetDefaultFilters();

            var hasCameraPermission = await RequestCameraPermission();

            if (!hasCameraPermission)
            {
                await DisplayAlert(
                    Common.Mobile.Resources.NotificationResources.PermissionRequired,
                    Common.Mobile.Resources.NotificationResources.PermissionNoAccessCamera, "OK");
                return;
            }
            
            var result = await _barcodeScanner.Scan();
            
            // Trimmed so that a whitespace-only scan counts as empty in the check below.
            CurrentPropertyFilters.BarcodeUpc = result.Text.Trim();
            
            if (string.IsNullOrWhiteSpace(CurrentPropertyFilters.BarcodeUpc) == true)
            {
                WarningToastNotification("Enter a Barcode", 3);
                return;
            }
            
            // Reuses the Apply path. FilterNotSelected passes because BarcodeUpc is now non-empty.
            await ExecuteCloseCommand("Apply");
        }
        
        /// <summary>
        /// Sends CurrentPropertyFilters as a Property query for _currentPage in pages of 30, then
        /// replaces or extends PropertyList and updates _hasRecordsToLoad.
        /// </summary>
        private async Task GetFilteredPropertiesFromServer()
        {
            var maxRecordLimit = 30;
            var propertyModels = new List<PropertyModel>();
            var getPropertiesBySearchOptionsRequest = new Property
            {
                Upc = CurrentPropertyFilters.BarcodeUpc,
                Brand = CurrentPropertyFilters.Brand,
                PropertyColorId = CurrentPropertyFilters.PropertyColor?.AutoCompleteObjectId,
                PropertyCategoryId = CurrentPropertyFilters.PropertyCategory?.AutoCompleteObjectId,
                PropertyDispositionId = CurrentPropertyFilters.PropertyDisposition?.AutoCompleteObjectId,
                PropertyTypeId = CurrentPropertyFilters.PropertyType?.AutoCompleteObjectId,
                OwnerShipId = CurrentPropertyFilters.PropertyOwnership?.AutoCompleteObjectId,
                Model = CurrentPropertyFilters.Model,
                SerialNumber = CurrentPropertyFilters.SerialNumber,
                Description = CurrentPropertyFilters.Description,
                ReferenceNo = CurrentPropertyFilters.PropertyReferenceNo
            };
            
            var searchedProperties = await _propertyData.GetPropertiesBySearchOptions(getPropertiesBySearchOptionsRequest, maxRecordLimit, _currentPage);
            
            // "No Results" is shown only for the first page; empty later pages get the
            // no-more-records message below.
            if (_currentPage == 1)
            {
                if (searchedProperties == null || searchedProperties.Count == 0)
                {
                    WarningToastNotification("No Results", 3);
                }
            }
            
            if (searchedProperties?.Count > 0)
            {
                foreach (var p in searchedProperties)
                {
                    var propertyModel = p.ToPropertyModel();
                    propertyModels.Add(propertyModel);
                }
            }
            
            if (_currentPage > 1)
            {
                // An empty later page ends paging and leaves the shown list untouched.
                if (propertyModels.Count == 0)
                {
                    InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoNoMoreRecordsAvailable, 3);
                    _hasRecordsToLoad = false;
                }
                else
                {
                    PropertyList.AddRange(propertyModels);
                }
            }
            else
            {
                // A short first page means there is nothing more. With 12 results paging stops;
                // with exactly 30 it stays on until an empty page arrives. A null response
                // compares as false, so paging stays enabled.
                if (searchedProperties?.Count < maxRecordLimit)
                {
                    _hasRecordsToLoad = false;
                }

                PropertyList = new ObservableRangeCollection<PropertyModel>(propertyModels);
            }
        }
    }
}
