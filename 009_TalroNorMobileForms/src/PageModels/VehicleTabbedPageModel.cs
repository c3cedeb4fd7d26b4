/*
 * Page model for viewing and editing one vehicle on a report. It keeps the edited VehicleModel and
 * VehicleDigitalMedia next to cloned baselines, and HasChanges compares them to decide whether
 * Close prompts and whether Save writes anything. Init loads the vehicle's cached image, server
 * histories and owner contact, then re-takes the baseline so those loads are not counted as edits.
 * Save, Delete and searched-vehicle saves all go through UpdateInsertVehicle into the offline sync
 * tables, then call Sync on the report-level page model (Parent.Parent). RefreshChanges then
 * rebuilds the model from the cache and swaps it into ReportModel.Vehicles at the same index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Extensions;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Core;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Resources;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Vehicle;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// PreviousPageModel must be a VehicleListPageModel, and its previous page model an
    /// IReportTabbedPageModel, or the casts in Parent and IsReadOnly throw InvalidCastException;
    /// ReportModel and Sync both come from Parent.Parent.
    /// </summary>
    public class VehicleTabbedPageModel : TalroNorBasePageModel, IVehicleTabbedPageModel
    {
        #region Fields

        private readonly ICacheManager _cacheManager;
        private readonly IVehicleModelFactory _vehicleModelFactory;
        private readonly IVehicleHistoryData _vehicleHistoryData;
        private readonly IContactData _contactData;
        private readonly IContactModelFactory _contactModelFactory;
        private readonly IFieldDefFieldData _fieldDefFieldData;
        private readonly IDigitalMediaData _digitalMediaData;
        private IList<Page> _tabPageList;
        private VehicleModel _vehicleModel;
        /// <summary>
        /// Baseline for HasChanges, replaced on every VehicleModel assignment and again at the end
        /// of Init; Close Without Saving puts it back into the report list to drop unsaved edits.
        /// </summary>
        private VehicleModel _vehicleModelOriginal;
        private VehicleDigitalMedia _vehicleDigitalMedia;
        /// <summary>
        /// True when the app is offline or the vehicle is already in ReportModel.Vehicles; see
        /// SetIsVehicleSavedOrIsOffline.
        /// </summary>
        private bool _isVehicleSavedOrIsOffline;
        private bool _isVehicleSaved;

        #endregion

        #region Properties

        /// <summary>
        /// Read from the grandparent page model on every access, so it is not cached here.
        /// </summary>
        public bool IsReadOnly => ((IReportTabbedPageModel)PreviousPageModel.PreviousPageModel).IsReadOnly;

        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();
        public IList<ToolbarItem> ToolBarItemList
        {
            get { return _toolBarItemList; }
            set
            {
                // List Equals is reference equality here, so only assigning a different list
                // instance raises the change.
                if (!Equals(_toolBarItemList, value))
                {
                    _toolBarItemList = value;
                    RaisePropertyChanged();
                }
            }
        }

        public IList<Page> TabPageList
        {
            get { return _tabPageList; }
            set
            {
                if (!Equals(_tabPageList, value))
                {
                    _tabPageList = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Page key passed to every field-config lookup in this class, together with the vehicle's
        /// GroupId.
        /// </summary>
        public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.VehicleSingle;

        public VehicleModel VehicleModel
        {
            get { return _vehicleModel; }
            // Every assignment resets the baseline to a clone of the new value, so HasChanges
            // compares against whatever was assigned last; assigning null leaves a null baseline.
            set
            {
                _vehicleModel = value;
                _vehicleModelOriginal = value?.Clone();
                RaisePropertyChanged();
            }
        }
        public VehicleDigitalMedia VehicleDigitalMedia
        {
            get { return _vehicleDigitalMedia; }
            set
            {
                // Unlike VehicleModel, this setter leaves VehicleDigitalMediaOriginal untouched,
                // so assigning new media here makes it differ from the baseline and counts as a
                // change.
                _vehicleDigitalMedia = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Set by InitVehicleDigitalMedia; HasChanges and UpdateInsertVehicle compare it with
        /// VehicleDigitalMedia, and RemoveVehicleDigitalMedia flags it inactive so the next save
        /// writes the deactivation.
        /// </summary>
        public VehicleDigitalMedia VehicleDigitalMediaOriginal { get; private set; }
        public IReportModel ReportModel => Parent.Parent.ReportModel;

        public bool IsVehicleSavedOrIsOffline
        {
            get { return _isVehicleSavedOrIsOffline; }
            set
            {
                if (_isVehicleSavedOrIsOffline != value)
                {
                    _isVehicleSavedOrIsOffline = value;
                    RaisePropertyChanged();
                }
            }
        }
        public bool IsVehicleSaved
        {
            get
            {
                return _isVehicleSaved;
            }
            set
            {
                if (_isVehicleSaved != value)
                {
                    _isVehicleSaved = value;
                    RaisePropertyChanged();
                }
            }
        }

        public VehicleListPageModel Parent => ((VehicleListPageModel)PreviousPageModel);

        /// <summary>
        /// Explicit interface member that exposes the base class CloseCommand, which the
        /// constructor assigns.
        /// </summary>
        ICommand IVehicleTabbedPageModel.CloseCommand => CloseCommand;
        public ICommand SaveCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The commands wrap the async Execute methods through GetTapCommand; SaveCommand uses
        /// ExecuteSaveCommand's defaults, so notifications are shown.
        /// </summary>
        public VehicleTabbedPageModel(
            IContactData contactData,
            IFieldDefFieldData fieldDefFieldData,
            IVehicleModelFactory vehicleModelFactory,
            ICacheManager cacheManager,
            IDigitalMediaData digitalMediaData,
            IVehicleHistoryData vehicleHistoryData,
            IContactModelFactory contactModelFactory)
        {
            _contactData = contactData;
            _fieldDefFieldData = fieldDefFieldData;
            _vehicleModelFactory = vehicleModelFactory;
            _cacheManager = cacheManager;
            _digitalMediaData = digitalMediaData;
            _vehicleHistoryData = vehicleHistoryData;
            _contactModelFactory = contactModelFactory;
            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
        }

        /// <summary>
        /// Call once after construction. VehicleModel must be set first, because the tabs receive
        /// this page model and InitVehicleDigitalMedia reads VehicleModel.Id.
        /// </summary>
        public async Task Init(VehicleModel vehicle)
        {
            Analytics.TrackEvent("New Offline Sync Vehicle");
            Analytics.TrackEvent("Vehicle Opened");
            VehicleModel = vehicle;
            SetupToolbarItems();
            SetupTabs();
            InitVehicleDigitalMedia();
            // Contains relies on VehicleModel's equality, so a vehicle already on the report opens
            // as saved.
            IsVehicleSaved = ReportModel.Vehicles.Contains(VehicleModel);
            SetIsVehicleSavedOrIsOffline();
            DisplayLoading(LabelResources.Loading);
            // Loading histories and the owner mutates VehicleModel (VehicleHistoriesList,
            // EntityId, Owner) without going through the setter. The baseline is re-cloned
            // afterwards so a freshly opened vehicle reports no changes.
            await LoadVehicleHistoriesFromServer(VehicleModel.MasterVehicleId);
            await LoadOwner();
            _vehicleModelOriginal = VehicleModel?.Clone();
            DismissLoading();
        }
        #endregion

        #region Commands

        public async Task ExecuteCloseCommand()
        {
            // The default choice applies when the page is read-only, or when nothing changed and
            // every required field is filled, so the page closes with no prompt.
            var choice = "Close Without Saving";
            if (!IsReadOnly)
            {
                // VerifyRequiredFields returns null when valid, so unfilled required fields also
                // trigger the prompt even without edits.
                if (HasChanges() || !string.IsNullOrWhiteSpace(VerifyRequiredFields()))
                {
                    var result = await DisplayActionSheet("Close", "Cancel", null, new[] { "Save & Close", "Save & Add New", "Close Without Saving" });

                    // Cancel, or any other text, matches no case below, so the page simply stays
                    // open.
                    choice = result;
                }
            }

            switch (choice)
            {
                case "Save & Close":
                    Analytics.TrackEvent("Vehicle Save & Close Tapped");
                    // The page pops with the model only when the save succeeded. After a real
                    // save, VehicleModel is the refreshed instance that RefreshChanges built.
                    var saveAndCloseReturned = await ExecuteSaveCommand(true);
                    if (saveAndCloseReturned)
                        PopPageModel(VehicleModel);
                    break;
                case "Save & Add New":
                    Analytics.TrackEvent("Vehicle Save & Add New Tapped");
                    var saveAndAddNewReturned = await ExecuteSaveCommand();
                    if (saveAndAddNewReturned)
                    {
                        // Guid.Parse throws if ReportModel.ReportId is not a GUID string. The new
                        // vehicle belongs to the same report, with the current user as recorder.
                        var vehicle = new TELRETIA.Portable.DTO.Vehicle.Vehicle { ReportId = Guid.Parse(ReportModel.ReportId), Recorder = CurrentUserId };
                        VehicleModel = _vehicleModelFactory.Create(vehicle, Parent.GroupId);
                        // Cleared first because InitVehicleDigitalMedia creates a fresh blank
                        // media only when the current one is null, which is the only path for a
                        // vehicle without a positive Id.
                        VehicleDigitalMedia = null;
                        InitVehicleDigitalMedia();
                        IsVehicleSaved = ReportModel.Vehicles.Contains(VehicleModel);
                        SetIsVehicleSavedOrIsOffline();
                    }
                    break;
                case "Close Without Saving":
                    Analytics.TrackEvent("Vehicle Close Without Saving Tapped");

                    // Puts the cloned baseline back at the same index so the in-memory report
                    // loses the unsaved edits; IndexOf returns -1 for a vehicle never added, and
                    // then the list is left alone.
                    if (!IsReadOnly && HasChanges())
                    {
                        var pos = ReportModel.Vehicles.IndexOf(VehicleModel);

                        if (pos != -1)
                        {
                            ReportModel.Vehicles.RemoveAt(pos);
                            ReportModel.Vehicles.Insert(pos, _vehicleModelOriginal);
                        }
                    }
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
                    PopPageModel(null);
                    break;

            }
        }

        /// <summary>
        /// Soft delete: the vehicle is marked inactive and written through the same path as a save,
        /// synced, and only then removed from the report list.
        /// </summary>
        public async Task ExecuteDeleteCommand()
        {
            if (await ConfirmDelete())
            {
                Analytics.TrackEvent("Vehicle Remove Tapped");
                DisplayLoading(LabelResources.Deleting);
                VehicleModel.IsInactive = true;
                await UpdateInsertVehicle();
                await Parent.Parent.Sync(true);
                ReportModel.Vehicles.Remove(VehicleModel);
                PopPageModel(VehicleModel);
                DismissLoading();
            }
        }

        /// <summary>
        /// Checks run in order: plate state, then required fields, then changes. The method returns
        /// false on a validation failure, and true both after a save and when there was nothing to
        /// save. When displayNotifications is false, toasts and alerts are suppressed and the flag
        /// is passed on to Sync.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand(bool bypassValidation = false, bool displayNotifications = true)
        {
            Analytics.TrackEvent("Vehicle Save Tapped");

            // Validate plate state value
            if (!IsStatePlateValid())
            {
                // The field config is fetched only so its Name can appear in the warning text.
                var plateIssuerFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPlateIssuer", FieldDefPageId, VehicleModel.GroupId, @"Plate State");

                if (displayNotifications)
                    WarningToastNotification($"{plateIssuerFieldConfig.Name} field must be valid", 3);

                return false;
            }

            var requiredFieldsMessage = VerifyRequiredFields();

            // A non-null value is the complete message listing every missing field.
            if (requiredFieldsMessage != null)
            {
                if (displayNotifications)
                    await AlertNotificationAsync(NotificationResources.WarningTitle, requiredFieldsMessage);

                return false;
            }

            if (!HasChanges())
            {
                if (displayNotifications)
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
            }
            else
            {
                DisplayLoading(LabelResources.Saving);

                // Both flags are set before the write so bound controls switch to the saved state
                // while the save runs.
                IsVehicleSavedOrIsOffline = true;
                IsVehicleSaved = true;

                await UpdateInsertVehicle();
                // This replaces VehicleModel with a new instance rebuilt from the cache, which
                // resets the baseline.
                await SyncAndRefresh(displayNotifications);
                DismissLoading();
            }

            return true;
        }

        /// <summary>
        /// Detaches the current image: the saved original is flagged inactive only if it has a real
        /// DigitalMediaId, so the next UpdateInsertVehicle sees a difference and stores the
        /// deactivation.
        /// </summary>
        public void RemoveVehicleDigitalMedia(bool sync = false)
        {
            if (VehicleDigitalMediaOriginal != null && VehicleDigitalMediaOriginal.DigitalMediaId != Guid.Empty)
            {
                VehicleDigitalMediaOriginal.IsInactive = true;
            }

            var vehicleDigitalMediaTable = _cacheManager.GetOfflineSyncTable<VehicleDigitalMedia>();
            // Only the first cached media row whose ParentId matches this string is touched.
            var media = vehicleDigitalMediaTable.FirstOrDefault(c => c.ParentId == Guid.Empty.ToString());

            if (media != null)
            {
                media.ItemTypeId = 1;
                // Wait(100) blocks for at most 100 ms. On timeout it returns without cancelling
                // the write, which continues in the background.
                vehicleDigitalMediaTable.InsertOrUpdateAsync(media).Wait(100);
            }

            // The blank replacement has no Data, so UpdateInsertVehicle will not store it; only
            // the inactive original is written.
            VehicleDigitalMedia = new VehicleDigitalMedia();
        }
        #endregion

        #region Methods
        public void SetIsVehicleSavedOrIsOffline()
        {
            // Offline mode counts as saved, since edits then live only in the local sync tables.
            IsVehicleSavedOrIsOffline = (OfflineManager.IsOfflineMode || ReportModel.Vehicles.Contains(VehicleModel));
        }
        public async Task LoadVehicleHistoriesFromServer(int? masterVehicleId)
        {
            // A null or non-positive id means there is no master record to query, and offline mode
            // skips the server call entirely.
            if (OfflineManager.IsOfflineMode || (masterVehicleId == null || masterVehicleId <= 0))
                return;

            var vehicleHistoryDtos = await _vehicleHistoryData.GetVehicleHistoryByVehicleId(masterVehicleId);

            // A null response becomes an empty list, so ReplaceRange then clears any histories
            // already shown.
            var histories = vehicleHistoryDtos ?? new List<VehicleHistory>();
            // Each history is stamped with the current vehicle's plate before display.
            histories.ForEach(vehicleHistory => vehicleHistory.PlateNumber = VehicleModel.Plate);

            VehicleModel.VehicleHistoriesList.ReplaceRange(histories);
        }

        /// <summary>
        /// Replaces the current entry with a vehicle picked from search and saves it right away,
        /// skipping the plate and required-field checks.
        /// </summary>
        public async Task SaveSearchedVehicle(VehicleModel selectedVehicle)
        {
            Analytics.TrackEvent("Vehicle Searched and Saved To Server");

            // ReferenceId and RecordDate are kept from the current entry; RefreshChanges later
            // finds the cached row by ReferenceId, so this ties the saved row to this entry.
            var referenceId = VehicleModel.ReferenceId;
            var recordDate = VehicleModel.RecordDate;

            VehicleModel = selectedVehicle;
            VehicleModel.ReferenceId = referenceId;
            VehicleModel.ReportId = ReportModel.ReportId;
            VehicleModel.RecordDate = recordDate;

            // The image is loaded before UpdateInsertVehicle so it differs from the original media
            // and is written in the same pass.
            if (selectedVehicle.HasDigitalMedia)
                await LoadVehicleDigitalMediaFromServer(selectedVehicle);

            await UpdateInsertVehicle();
            IsVehicleSavedOrIsOffline = true;
            IsVehicleSaved = true;
            await LoadOwner();
            await SyncAndRefresh();
        }
        #endregion

        #region Util Methods

        /// <summary>
        /// Sync runs first so that RefreshChanges reads rows the sync may have updated.
        /// </summary>
        public async Task SyncAndRefresh(bool displayNotifications = true)
        {
            await Parent.Parent.Sync(displayNotifications);
            RefreshChanges();
        }

        /// <summary>
        /// Returns null when every required field is filled, or a message listing the missing ones.
        /// Each config is looked up by control key, page id and group, and the last argument is its
        /// fallback label.
        /// </summary>
        public string VerifyRequiredFields()
        {
            var isValid = true;
            var requiredMessage = new StringBuilder();
            // The header is always appended; when everything is valid the builder is discarded and
            // null is returned instead.
            requiredMessage.AppendLine("The following are required:");

            var plateFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPlate", FieldDefPageId, VehicleModel.GroupId, @"Plate Number");
            var vinFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbVIN", FieldDefPageId, VehicleModel.GroupId, @"VIN");
            var plateTypeFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddPlateType", FieldDefPageId, VehicleModel.GroupId, @"Plate Type");
            var plateStateFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPlateIssuer", FieldDefPageId, VehicleModel.GroupId, @"Plate State");
            var plateExpirationFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbPlateExpiration", FieldDefPageId, VehicleModel.GroupId, @"Plate Expiration");
            var vehicleYearFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbVehicleYear", FieldDefPageId, VehicleModel.GroupId, @"Vehicle Year");
            var vehicleMakeFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddVehicleMake", FieldDefPageId, VehicleModel.GroupId, @"Vehicle Make");
            var vehicleModelFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbVehicleModel", FieldDefPageId, VehicleModel.GroupId, @"Vehicle Model");
            var vehicleColorFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddVehicleColor", FieldDefPageId, VehicleModel.GroupId, @"Vehicle Color");
            var vehicleStyleFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddVehicleStyle", FieldDefPageId, VehicleModel.GroupId, @"Vehicle Style");
            var insuranceCompanyFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbInsuranceCompany", FieldDefPageId, VehicleModel.GroupId, @"Insurance Company");
            var insurancePolicyNumberFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbInsurancePolicyNumber", FieldDefPageId, VehicleModel.GroupId, @"Insurance Policy Number");
            var insuranceExpirationFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("dtExpiryDate", FieldDefPageId, VehicleModel.GroupId, @"Insurance Expiration Date");
            var vehicleNoteFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbNote", FieldDefPageId, VehicleModel.GroupId, @"Note");

            var towCompanyNameFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbTowCompany", FieldDefPageId, VehicleModel.GroupId, "Tow Company Name");
            var driverNameFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbTruckDriver", FieldDefPageId, VehicleModel.GroupId, "Driver Name");
            var licensePlateFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbTowTruckLicensePlate", FieldDefPageId, VehicleModel.GroupId, "License Plate");
            var towCompanyAddressFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbTowAddress", FieldDefPageId, VehicleModel.GroupId, "Tow Company Address");
            var towNoteFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbTowNote", FieldDefPageId, VehicleModel.GroupId, "Tow Note");

            // `&=` keeps evaluating every field after the first failure, so the message lists all
            // missing fields. For example, with plate and VIN both required and empty, isValid
            // ends false and both entries go into the shared builder.
            isValid &= ValidateText(requiredMessage, plateFieldConfig, VehicleModel.Plate);
            isValid &= ValidateText(requiredMessage, vinFieldConfig, VehicleModel.Vin);
            isValid &= ValidateAutoCompleteObject(requiredMessage, plateTypeFieldConfig, VehicleModel.PlateType);
            isValid &= ValidateText(requiredMessage, plateStateFieldConfig, VehicleModel.PlateState);
            isValid &= ValidateText(requiredMessage, plateExpirationFieldConfig, VehicleModel.PlateExpiration);
            isValid &= ValidateNumber(requiredMessage, vehicleYearFieldConfig, VehicleModel.VehicleYear);
            isValid &= ValidateAutoCompleteObject(requiredMessage, vehicleMakeFieldConfig, VehicleModel.VehicleMake);
            isValid &= ValidateText(requiredMessage, vehicleModelFieldConfig, VehicleModel.Model);
            isValid &= ValidateAutoCompleteObject(requiredMessage, vehicleColorFieldConfig, VehicleModel.VehicleColor);
            isValid &= ValidateAutoCompleteObject(requiredMessage, vehicleStyleFieldConfig, VehicleModel.VehicleStyle);
            isValid &= ValidateText(requiredMessage, insuranceCompanyFieldConfig, VehicleModel.InsuranceCompany);
            isValid &= ValidateDateTime(requiredMessage, insuranceExpirationFieldConfig, VehicleModel.ExpiryDate);
            isValid &= ValidateText(requiredMessage, insurancePolicyNumberFieldConfig, VehicleModel.InsurancePolicyNumber);
            isValid &= ValidateText(requiredMessage, vehicleNoteFieldConfig, VehicleModel.Note);

            //Tow Truck Info
            if (VehicleModel.IsVehicleTowed)
            {
                // Tow fields are checked only for towed vehicles. Each check gets the whole tow
                // collection plus the current entry's value, which is null when there is no
                // current tow entry.
                isValid &= ValidateCollectionText(requiredMessage, towCompanyNameFieldConfig, VehicleModel.VehicleTowInformation, VehicleModel.CurrentTowInformation?.TowTruckCompany);
                isValid &= ValidateCollectionText(requiredMessage, driverNameFieldConfig, VehicleModel.VehicleTowInformation, VehicleModel.CurrentTowInformation?.TowTruckDriver);
                isValid &= ValidateCollectionText(requiredMessage, licensePlateFieldConfig, VehicleModel.VehicleTowInformation, VehicleModel.CurrentTowInformation?.TowTruckPlate);
                isValid &= ValidateCollectionText(requiredMessage, towCompanyAddressFieldConfig, VehicleModel.VehicleTowInformation, VehicleModel.CurrentTowInformation?.Address);
                isValid &= ValidateCollectionText(requiredMessage, towNoteFieldConfig, VehicleModel.VehicleTowInformation, VehicleModel.CurrentTowInformation?.Note);
            }

            return !isValid ? requiredMessage.ToString() : null;
        }

        /// <summary>
        /// Resolves the vehicle's owner contact from EntityId; a null or non-positive EntityId does
        /// nothing. The cache is tried first, and the server only when online and the contact is
        /// missing.
        /// </summary>
        private async Task LoadOwner()
        {
            if (VehicleModel.EntityId > 0)
            {
                //Contact: id from vehicle (offline)
                var previousVehicleOwnerContact = _contactData.GetContactById(VehicleModel.EntityId.Value);

                //Contact: id from vehicle (online)
                if (!OfflineManager.IsOfflineMode && previousVehicleOwnerContact == null)
                {
                    //Contact: update contact from server
                    await _contactData.PullContactById(VehicleModel.EntityId.Value, true);

                    //Contact: load (now updated) contact from cache
                    previousVehicleOwnerContact = _contactData.GetContactById(VehicleModel.EntityId.Value);
                }

                if (previousVehicleOwnerContact != null)
                {
                    // If the same person (matched by MasterNameId) is already on the report, the
                    // owner points at that report contact's EntityId and name rather than the
                    // cached contact's.
                    var exsistingContact = ReportModel.Contacts.FirstOrDefault(c => c.MasterNameId == previousVehicleOwnerContact.MasterNameId);
                    // ContactModel is used only to build FullName from first and last name.
                    var contact = exsistingContact != null ? new AutoCompleteObject(exsistingContact.FullName, exsistingContact.EntityId, "") : new AutoCompleteObject(new ContactModel { EntityId = previousVehicleOwnerContact.ContactId, FirstName = previousVehicleOwnerContact.FirstName, LastName = previousVehicleOwnerContact.LastName }.FullName, new ContactModel { EntityId = previousVehicleOwnerContact.ContactId, FirstName = previousVehicleOwnerContact.FirstName, LastName = previousVehicleOwnerContact.LastName }.EntityId, "");

                    VehicleModel.EntityId = contact.AutoCompleteObjectId;
                    VehicleModel.Owner = contact;
                    // Raised by hand because the model's properties were changed in place, so the
                    // VehicleModel setter did not run and the baseline is left untouched.
                    RaisePropertyChanged(nameof(VehicleModel));

                    //Warning.
                    var con = _contactModelFactory.Create(previousVehicleOwnerContact, ReportModel.GroupId);
                    // If the contact has any entity or master cautions, or any trespasses, a modal
                    // caution page is pushed.
                    con = await _contactModelFactory.GetCautionsAndTrespasses(con);

                    if (con != null && ((con.EntityUseCautions?.Count > 0 || con.MasterUseCautions?.Count > 0) || (con.Trespasses?.Count > 0)))
                    {
                        PushModalPageModel<ContactCautionPageModel>(con);
                    }
                }
            }
        }

        /// <summary>
        /// For a saved vehicle (Id &gt; 0) this picks the newest active cached media whose ParentId
        /// is the vehicle id. When none is found, a blank media with that ParentId is created, and
        /// its clone becomes the baseline, so HasChanges stays false until an image is attached.
        /// </summary>
        private void InitVehicleDigitalMedia()
        {
            if (VehicleModel.Id > 0)
            {
                var vehicleDigitalMediaTable = _cacheManager.GetOfflineSyncTable<VehicleDigitalMedia>();
                var vehicleDigitalMedia = vehicleDigitalMediaTable.Where(p => p.ParentId == VehicleModel.Id.ToString() && !p.IsInactive).OrderByDescending(p => p.RecordDate).FirstOrDefault();
                VehicleDigitalMedia = vehicleDigitalMedia;
                VehicleDigitalMediaOriginal = (VehicleDigitalMedia)VehicleDigitalMedia?.Clone();
            }

            // When Id is not positive and media already exists, neither media nor baseline
            // changes, which is why Save & Add New clears it first.
            if (VehicleDigitalMedia == null)
            {
                VehicleDigitalMedia = new VehicleDigitalMedia { ParentId = VehicleModel.Id.ToString() };
                VehicleDigitalMediaOriginal = (VehicleDigitalMedia)VehicleDigitalMedia?.Clone();
            }
        }

        private async Task LoadVehicleDigitalMediaFromServer(VehicleModel selectedVehicle)
        {
            DigitalMediaManager result = null;

            if (selectedVehicle.Id > 0)
            {
                // The server is asked first by the vehicle's own id. If that returns no data, the
                // fallback below uses the master vehicle id.
                result = await _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync(selectedVehicle.Id.ToString(), -1, 104);
            }

            if (string.IsNullOrWhiteSpace(result?.DigitalMediaData) && selectedVehicle.MasterVehicleId > 0)
            {
                result = await _digitalMediaData.GetDigitalMediaForVehicleAsync(selectedVehicle.MasterVehicleId.Value, -1);
            }

            if (!string.IsNullOrWhiteSpace(result?.DigitalMediaData))
            {
                // Decoded only to measure the byte size; Data stays the base64 string.
                // Convert.FromBase64String throws FormatException on malformed input.
                var data = Convert.FromBase64String(result.DigitalMediaData);
                // The baseline is not touched, so this new media counts as a change and
                // UpdateInsertVehicle writes it; when neither request returns data, the current
                // media is left as it was.
                VehicleDigitalMedia = new VehicleDigitalMedia { Data = result.DigitalMediaData, Size = data.Length, FormerFilename = result.FormerFilename, Extension = result.Extension, ContentType = result.ContentType, Title = result.Title, Detail = result.Detail, HideUploadNotification = true };
            }
        }
        #endregion

        #region Private methods
        private bool HasChanges()
        {
            // Relies on each type's Equals; RetrySaveToServer can also report changes when both
            // comparisons are equal.
            return !Equals(_vehicleModel, _vehicleModelOriginal) || !Equals(VehicleDigitalMedia, VehicleDigitalMediaOriginal) || RetrySaveToServer();
        }

        private void SetupToolbarItems()
        {
            // Close is always offered; Save is added only when the report is not read-only.
            var items = new List<ToolbarItem> { new ToolbarItem { Text = "Close", Command = CloseCommand } };
            if (!IsReadOnly)
                items.Add(new ToolbarItem { Text = "Save", Command = SaveCommand });
            ToolBarItemList = items;
        }

        private void SetupTabs()
        {
            // Each tab page model is resolved with this page model as its data, in the order
            // listed.
            var list = new List<Page>
            {
                ResolvePageModel<VehicleDetailPageModel>(null,this),
                ResolvePageModel<VehicleDescriptionPageModel>(null,this),
                ResolvePageModel<VehicleTowInformationPageModel>(null,this),
                ResolvePageModel<VehicleHistoryReadOnlyListPageModel>(null,this)
            };
            TabPageList = list;
        }

        /// <summary>
        /// Writes the vehicle and, when changed, its media into the offline sync tables, then makes
        /// sure the vehicle is on the report list. A DTO with VehicleId below 1 is new and is
        /// flagged IsCreatedOffline according to the current mode.
        /// </summary>
        private async Task UpdateInsertVehicle()
        {
            var vehicle = VehicleModel.ToVehicleDto();

            if (vehicle.VehicleId < 1)
            {
                vehicle.IsCreatedOffline = OfflineManager.IsOfflineMode;
            }

            var vehicleTable = _cacheManager.GetOfflineSyncTable<TELRETIA.Portable.DTO.Vehicle.Vehicle>();

            await vehicleTable.InsertOrUpdateAsync(vehicle);

            // Media is written only when it differs from the baseline: first the original if it
            // was flagged inactive, then the current media if it has data.
            if (!Equals(VehicleDigitalMediaOriginal, VehicleDigitalMedia))
            {
                var vehicleDigitalMediaTable = _cacheManager.GetOfflineSyncTable<VehicleDigitalMedia>();

                if ((VehicleDigitalMediaOriginal?.IsInactive) == true)
                {
                    await vehicleDigitalMediaTable.InsertOrUpdateAsync(VehicleDigitalMediaOriginal);
                }

                if (!string.IsNullOrWhiteSpace(VehicleDigitalMedia.Data))
                {
                    // The media is reparented to the DTO's id; for a new vehicle with VehicleId 0
                    // this gives ParentId "0".
                    VehicleDigitalMedia.ParentId = vehicle.VehicleId.ToString();
                    await vehicleDigitalMediaTable.InsertOrUpdateAsync(VehicleDigitalMedia);
                }
            }

            // On the first save of a new vehicle, this is where it joins the report.
            if (!ReportModel.Vehicles.Contains(VehicleModel))
                ReportModel.Vehicles.Add(VehicleModel);
        }

        /// <summary>
        /// Reloads the vehicle row by ReferenceId after a sync and rebuilds the model through the
        /// factory, which also resets the baseline.
        /// </summary>
        public void RefreshChanges()
        {
            var vehicleTable = _cacheManager.GetOfflineSyncTable<TELRETIA.Portable.DTO.Vehicle.Vehicle>();
            var vehicle = vehicleTable.FirstOrDefault(p => p.ReferenceId == VehicleModel.ReferenceId);
            // The index is taken before reassignment, because the rebuilt instance may not be
            // found by IndexOf.
            var pos = ReportModel.Vehicles.IndexOf(VehicleModel);
            VehicleModel = _vehicleModelFactory.Create(vehicle, Parent.GroupId);
            // The refreshed instance takes the old one's place in the report list.
            if (pos != -1)
            {
                ReportModel.Vehicles.RemoveAt(pos);
                ReportModel.Vehicles.Insert(pos, VehicleModel);
            }
            // Media is reloaded for the rebuilt vehicle, whose Id may have changed after the sync.
            InitVehicleDigitalMedia();
        }

        /// <summary>
        /// Empty or whitespace passes. Otherwise the value passes only if some match from
        /// Regex.Matches equals the whole value.
        /// </summary>
        private bool IsStatePlateValid()
        {
            if (!string.IsNullOrWhiteSpace(VehicleModel.PlateState))
            {
                const string pattern = "^[ ]*[Aa][BbLlKkSsZzRrAaPp][ ]*$|[ ]*[Bb][Cc][ ]*$|[ ]*[Cc][AaOoTt][ ]*$|[ ]*[Dd][EeCc][ ]*$|[ ]*[Ff][LlMm][ ]*$|[ ]*[Gg][AaUu][ ]*$|[ ]*[Hh][Ii][ ]*$|[ ]*[Ii][AaDdLlNn]|[ ]*[Kk][SsYy][ ]*$|[ ]*[Ll][Aa][ ]*$|[ ]*[Mm][AaBbDdEeHhIiNnOoPpSsTt][ ]*$|[ ]*[Nn][BbCcDdEeHhJjLlMmTtSsUuVvYyWw][ ]*$|[ ]*[Oo][HhKkNnRr][ ]*$|[ ]*[Pp][AaEeRrWw][ ]*$|[ ]*[Qq][Cc][ ]*$|[ ]*[Rr][Ii][ ]*$|[ ]*[Ss][CcDdKk][ ]*$|[ ]*[Tt][NnXx][ ]*$|[ ]*[Uu][Tt][ ]*$|[ ]*[Vv][AaIiTt][ ]*$|[ ]*[Ww][AaIiVvYy][ ]*$|[ ]*[Yy][TtKk][ ]*$|[NnWwTt]*$|NSW|nsw|ACT|act|VIC|vic|QLD|qld|SA|sa|TAS|tas";

                // The `[NnWwTt]*$` branch can match the empty string at the end, so IsMatch
                // succeeds for any input and the outcome rests on the matches list. For example,
                // "ON" yields a match "ON" and passes, while "XYZ" yields only "" and fails.
                var matches = Regex.Matches(VehicleModel.PlateState, pattern).Cast<Match>().Select(m => m.Value).ToArray();

                if (Regex.IsMatch(VehicleModel.PlateState, pattern) && !matches.Contains(VehicleModel.PlateState))
                    return false;
            }

            return true;
        }
        #endregion
    }
}
