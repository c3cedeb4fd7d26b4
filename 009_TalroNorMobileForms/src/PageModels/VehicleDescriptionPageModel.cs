/*
 * Drives the description tab of a vehicle. It fills autocomplete lists for plate type, color,
 * style and make, and builds an owner list from the report's contacts. Each selection is written
 * into the VehicleModel of the parent VehicleTabbedPageModel, and the report is reached through
 * three levels of parents. Init subscribes to the parent's PropertyChanged so the owner list is
 * rebuilt whenever VehicleModel is replaced. Saving the owner as a contact checks for duplicates,
 * required fields and connectivity, then copies the entity through either a server endpoint or a
 * legacy path that writes to offline sync tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Resources;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Contact;
using ContactModel = TalroNor.Mobile.Forms.Models.ContactModel;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class VehicleDescriptionPageModel : TalroNorBasePageModel
    {
        private readonly IUserData _userData;
        private readonly ICacheManager _cacheManager;
        private readonly IContactData _contactData;
        private readonly IDigitalMediaData _digitalMediaData;

        
        /// <summary>
        /// The cast throws InvalidCastException if the previous page model is of another type, and
        /// every selection command and ReportModel depend on it.
        /// </summary>
        public VehicleTabbedPageModel Parent =>
            (VehicleTabbedPageModel)PreviousPageModel;
        
        /// <summary>
        /// Only the third level is null-checked. A null Parent or Parent.Parent throws here, and a
        /// null ReportModel makes LoadOwnerList and the save command throw when they read Contacts.
        /// </summary>
        public IReportModel ReportModel => Parent.Parent.Parent?.ReportModel;

        public ObservableRangeCollection<AutoCompleteObject> PlateTypeList { get; } =
            new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> VehicleMakeList { get; } =
            new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> VehicleColorList { get; } =
            new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> VehicleStyleList { get; } =
            new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> OwnerList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        
        public ICommand PlateTypeSelectedCommand { get; }
        public ICommand VehicleMakeSelectedCommand { get; }
        public ICommand VehicleStyleSelectedCommand { get; }
        public ICommand VehicleColorSelectedCommand { get; }
        public ICommand OwnerSelectedCommand { get; }
        public ICommand SaveOwnerAsContactCommand { get; }
        
        public VehicleDescriptionPageModel(IUserData userData, ICacheManager cacheManager, IContactData contactData, IDigitalMediaData digitalMediaData)
        {
            _userData = userData;
            _cacheManager = cacheManager;
            _contactData = contactData;
            _digitalMediaData = digitalMediaData;

            // Setup Commands
            PlateTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePlateTypeSelectedCommand);
            VehicleMakeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteVehicleMakeSelectedCommand);
            VehicleStyleSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteVehicleStyleSelectedCommand);
            VehicleColorSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteVehicleColorSelectedCommand);
            OwnerSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteOwnerSelectedCommand);
            SaveOwnerAsContactCommand = GetTapCommandAsync(ExecuteSaveOwnerAsContactCommand);
        }

        public void Init()
        {
            // Subscribing before the initial loads means any later replacement of VehicleModel on
            // the parent rebuilds OwnerList through HandleVehicleModelChanged.
            Parent.PropertyChanged += HandleVehicleModelChanged;
            
            LoadAutoCompleteListValues(PlateTypeList, "PlateType");
            LoadAutoCompleteListValues(VehicleColorList, "C_VehicleColor");
            LoadAutoCompleteListValues(VehicleStyleList, "VehicleStyle");
            LoadAutoCompleteListValues(VehicleMakeList, "VehicleMake");
            LoadOwnerList();
        }
        
        public void ExecutePlateTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.VehicleModel.PlateType = selectedItem;
        }
        
        public void ExecuteVehicleMakeSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.VehicleModel.VehicleMake = selectedItem;
        }
        
        public void ExecuteVehicleStyleSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.VehicleModel.VehicleStyle = selectedItem;
        }
        
        public void ExecuteVehicleColorSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.VehicleModel.VehicleColor = selectedItem;
        }
        
        public void ExecuteOwnerSelectedCommand(AutoCompleteObject selectedItem)
        {
            // A null selection leaves Owner and EntityId unchanged, whereas the other selection
            // commands store whatever they receive, null included.
            if (selectedItem == null) {
                return;
            }

            Parent.VehicleModel.Owner = selectedItem;
            // EntityId mirrors the chosen owner's id, and the save command later requires it to be
            // greater than zero.
            Parent.VehicleModel.EntityId = selectedItem.AutoCompleteObjectId;
        }

        public async Task ExecuteSaveOwnerAsContactCommand()
        {
            // Owner is dereferenced before any check, so an owner must already be selected when
            // this command runs.
            var vehicleOwnerEntityId = Parent.VehicleModel.Owner.AutoCompleteObjectId;
            
            // If any report contact already has this entity id, a warning is shown and nothing is
            // saved, so the same entity is not copied into the report twice.
            var ownerIsAlreadyAContact = ReportModel.Contacts.FirstOrDefault(g => g.EntityId.Equals(vehicleOwnerEntityId));
            if (ownerIsAlreadyAContact != null)
            {
                WarningToastNotification(NotificationResources.WarningOwnerIsAlreadyAContact);

                return;
            }
            
            // The lifted comparison is false for a null VehicleModel or for a null, zero or
            // negative EntityId, and in those cases the command ends without any message.
            if (Parent.VehicleModel?.EntityId > 0)
            {
                // VerifyRequiredFields returns null when nothing is missing; otherwise its text is
                // shown in an alert and the save stops.
                var missingRequirements = Parent.VerifyRequiredFields();
                if (missingRequirements != null)
                {
                    await AlertNotificationAsync(NotificationResources.WarningTitle, missingRequirements);
                    return;
                }

                if (!ConnectivityManager.IsConnected)
                {
                    ErrorToastNotification("You must be connected to the internet to Add Owner as Contact");
                    return;
                }
                
                // Offline mode does not block the save; it only shows an info toast, because the
                // connectivity check above already passed.
                if (OfflineManager.IsOfflineMode)
                {
                    InfoToastNotification(NotificationResources.InfoTemporarilyGoingOnlineToSyncData);
                }
                
                Analytics.TrackEvent("Vehicle Save Owner As Contact Tapped");
                DisplayLoading(global::TalroNor.Mobile.Resources.LabelResources.Saving);

                // The login flag picks the path. The new endpoint copies the entity on the server
                // and then syncs and refreshes the parent. The legacy path edits cache tables and
                // then runs the parent's save command.
                if (_userData.GetMobileLogin().HasNewEntityEndpoint)
                {
                    await SaveOwnerAsContactAsync(vehicleOwnerEntityId);
                    await Parent.SyncAndRefresh();
                }
                else
                {
                    await SaveOwnerAsContactLegacyAsync(vehicleOwnerEntityId);
                    await Parent.ExecuteSaveCommand();
                }
                
                // With no try/finally here, an exception from either path skips both
                // DismissLoading and the success toast.
                DismissLoading();
                SuccessToastNotification(NotificationResources.SuccessAddedOwnerAsContact);
            }
        }

        private void HandleVehicleModelChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property names raised by the parent are ignored, so only replacing the whole
            // VehicleModel rebuilds the list.
            if (e.PropertyName == nameof(Parent.VehicleModel))
            {
                LoadOwnerList();
            }
        }

        private void LoadOwnerList()
        {
            // The list is cleared first and refilled with one AddRange of the sorted result, so
            // the view never sees a partially built list.
            OwnerList.Clear();
            
            var newOwnerList = new List<AutoCompleteObject>();

            var contactList = ReportModel.Contacts.Select(x => new AutoCompleteObject<ContactModel>(x.FullName, x.EntityId, x)).ToList();
            newOwnerList.AddRange(contactList);

            // AutoCompleteObject.Default means no owner is chosen. Example: contacts "B" (id 5)
            // and "D" (id 7) with owner "C" (id 9) give B, C, D. With owner id 7 instead, the
            // owner is already a contact and is not added twice.
            var ownerToRemain = !Equals(Parent.VehicleModel.Owner, AutoCompleteObject.Default);
            if (ownerToRemain)
            {
                var entityIsAlreadyAContact =
                    ReportModel.Contacts.FirstOrDefault(g => g.EntityId.Equals(Parent.VehicleModel.Owner.AutoCompleteObjectId));
                if (entityIsAlreadyAContact == null)
                {
                    newOwnerList.Add(Parent.VehicleModel.Owner);
                }
            }
            
            OwnerList.AddRange(newOwnerList.OrderBy(x => x.AutoCompleteObjectText));
        }
        
        private async Task SaveOwnerAsContactAsync(int vehicleOwnerEntityId)
        {
            // The copy takes the owner's entity id, the report's tracking number and the vehicle's
            // Id; no local cache row is written here.
            await _contactData.CopyEntityToReportAsync(vehicleOwnerEntityId, ReportModel.TrackingNumber, Parent.VehicleModel.Id);
        }
        
        /// <summary>
        /// This method is deprecated for the new entity endpoint.
        /// Tentative Deprecation Date: 2022.4
        /// </summary>
        [Obsolete("This method will be deprecated in 2022.4, use SaveOwnerAsContactAsync instead")]
        private async Task SaveOwnerAsContactLegacyAsync(int vehicleOwnerEntityId)
        {
            var contactTable = _cacheManager.GetOfflineSyncTable<Contact>();
            var contactDigitalMediaTable = _cacheManager.GetOfflineSyncTable<ContactDigitalMedia>();
            
            var vehicleOwnerInCache = _contactData.GetContactById(Parent.VehicleModel.EntityId.Value);
            // A ContactId of -1, IsCreatedOffline and a new ReferenceId mark this as a new record.
            // ReferenceId is the key used to find the row again after the sync.
            vehicleOwnerInCache.ContactId = -1;
            vehicleOwnerInCache.IsCreatedOffline = true;
            // Guid.Parse throws FormatException if ReportId is not a GUID string.
            vehicleOwnerInCache.ReportId = Guid.Parse(ReportModel.ReportId);
            vehicleOwnerInCache.ReferenceId = Guid.NewGuid();
            vehicleOwnerInCache.Recorder = CurrentUserId;
            vehicleOwnerInCache.RecordDate = DateTime.Now;
            vehicleOwnerInCache.IsInactive = false;
            vehicleOwnerInCache.UpdatedAt = DateTime.UtcNow;
            vehicleOwnerInCache.Version = null;

            await contactTable.PullAsync("VehicleOwnerSync", null);
            await contactTable.InsertOrUpdateAsync(vehicleOwnerInCache);

            await Parent.Parent.Parent.Sync(false);

            // The row is re-read by ReferenceId after the sync, and its ContactId becomes the
            // media's ParentId and the vehicle's EntityId. FirstOrDefault returns null if no row
            // matches, and those later reads would then throw.
            vehicleOwnerInCache = contactTable.Where(p => p.ReferenceId == vehicleOwnerInCache.ReferenceId).FirstOrDefault();
            
            // The thumbnail is looked up with the owner's entity id as a string parent id.
            var vehicleOwnerDigitalMedia = await _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync(
                vehicleOwnerEntityId.ToString(),
                -1,
                106
            );
            
            if (vehicleOwnerDigitalMedia != null)
            {
                // Size is the decoded byte count while Data keeps the base64 text. For example,
                // "AAAA" is four characters but gives a Size of 3.
                var digitalMediaData = Convert.FromBase64String(vehicleOwnerDigitalMedia.DigitalMediaData);
                
                var newContactDigitalMedia = new ContactDigitalMedia() {
                    Data = vehicleOwnerDigitalMedia.DigitalMediaData,
                    Size = digitalMediaData.LongLength,
                    FormerFilename = vehicleOwnerDigitalMedia.FormerFilename,
                    Extension = vehicleOwnerDigitalMedia.Extension,
                    ContentType = vehicleOwnerDigitalMedia.ContentType,
                    Title = vehicleOwnerDigitalMedia.Title,
                    Detail = vehicleOwnerDigitalMedia.Detail,
                    HideUploadNotification = true,
                    ParentId = vehicleOwnerInCache.ContactId.ToString()
                };

                await contactDigitalMediaTable.InsertOrUpdateAsync(newContactDigitalMedia);
            }

            // EntityId switches from the source entity's id to the new contact's id.
            Parent.VehicleModel.EntityId = vehicleOwnerInCache.ContactId;
        }
    }
}
