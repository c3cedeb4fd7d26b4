/*
 * Edits one contact address in a modal page opened from the address list page, which is itself
 * opened from the contact tabbed page; Parent and GrandParent walk that chain through
 * PreviousPageModel. Init takes the model, keeps a clone as the unedited snapshot, and sets
 * IsEditing by checking whether the contact's Addresses collection already holds the model. Save
 * checks required fields against per-field configs. It writes to the offline sync table only when
 * the model differs from the snapshot, appends new addresses to the contact, and pops the page
 * with the model. Cancel puts the snapshot back into the contact's list once the user chooses to
 * discard, and Delete removes the address from that list and saves it flagged inactive.
 */
using System.Text;
using TalroNor.Mobile.Forms.Util;

namespace TalroNor.Mobile.Forms.PageModels
{
    using System.Windows.Input;
    using Common.Mobile.Forms.Controls;
    using Common.Mobile.Forms.Helpers;
    using Common.Mobile.Resources;
    using global::TalroNor.Mobile.Forms.Base;
    using global::TalroNor.Mobile.Forms.Models;
    using global::TalroNor.Mobile.Resources;
    using TELRETIA.Mobile.Core.Models;
    using TELRETIA.Mobile.Core.Services.DataManagement;
    using TELRETIA.Mobile.Core.Services.TalroNor;
    using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
    using System.Threading.Tasks;
    using Microsoft.AppCenter.Analytics;
    using TELRETIA.Portable.DTO.Contact;
    using System;
    using Common.Mobile.Core.Extensions;
    using Melberel.DataSync.Client;

    public class ContactAddressDetailPageModel : TalroNorBasePageModel
    {
        private readonly IFieldDefFieldData _fieldDefFieldData;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly ICacheManager _cacheManager;
        /// <summary>
        /// _contactAddressModelOriginal is the clone taken whenever ContactAddressModel is
        /// assigned; Save and Cancel compare the bound model against it, and edits to the bound
        /// model leave it untouched.
        /// </summary>
        private ContactAddressModel _contactAddressModel;
        private ContactAddressModel _contactAddressModelOriginal;
        private bool _isEditing;

        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                _isEditing = value;
                RaisePropertyChanged(nameof(IsEditing));
            }
        }

        public ContactAddressModel ContactAddressModel
        {
            get { return _contactAddressModel; }
            set
            {
                _contactAddressModel = value;
                // Cloning on assignment fixes the snapshot at page entry; assigning null also
                // nulls the snapshot.
                _contactAddressModelOriginal = value?.Clone();
                RaisePropertyChanged(nameof(ContactAddressModel));
            }
        }

        /// <summary>
        /// Both properties are plain casts, so GrandParent works only when this page was pushed
        /// from a ContactAddressListPageModel that was pushed from a ContactTabbedPageModel;
        /// otherwise accessing it throws on the null Parent.
        /// </summary>
        public ContactAddressListPageModel Parent => PreviousPageModel as ContactAddressListPageModel;
        public ContactTabbedPageModel GrandParent => Parent.PreviousPageModel as ContactTabbedPageModel;

        public string TitleText =>
            "Address Info for " + GrandParent.ContactModel.FullName;

        /// <summary>
        /// GroupId scopes both the dictionary lists loaded in InitData and the field configs read
        /// during validation.
        /// </summary>
        public int GroupId => GrandParent.ContactModel.GroupId;

        public int FieldDefPageId => GrandParent.FieldDefPageId;

        public ICommand AddressTypeSelectedCommand { get; private set; }
        public ICommand StreetTypeSelectedCommand { get; private set; }
        public ICommand StreetDirectionSelectedCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }

        /// <summary>
        /// Read again on every access. The setting is fetched with -1 as its first argument and
        /// counts as enabled only when its Data equals "true" in any letter case, so a missing
        /// setting means the full multi-field address.
        /// </summary>
        public bool IsSingleLineAddress
        {
            get
            {
                var setting = _systemSettingsData.GetIndividualSystemSetting(-1, "EnableSingleFieldAddress");
                if (setting == null) return false;
                return setting.Data.ToUpper().Equals("TRUE");
            }
        }

        public ObservableRangeCollection<AutoCompleteObject> AddressTypeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetTypeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetDirectionList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ContactAddressDetailPageModel(IFieldDefFieldData fieldDefFieldData,
            ISystemSettingsData systemSettingsData, ICacheManager cacheManager)
        {
            _fieldDefFieldData = fieldDefFieldData;
            _systemSettingsData = systemSettingsData;
            _cacheManager = cacheManager;
            AddressTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteAddressTypeSelectedCommand);
            StreetTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteStreetTypeSelectedCommand);
            StreetDirectionSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteStreetDirectionSelectedCommand);
            CancelCommand = GetTapCommand(async () => await ExecuteCancelCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
        }

        /// <summary>
        /// The model is assigned before IsEditing is computed so that the snapshot exists before
        /// any edits happen.
        /// </summary>
        public void Init(ContactAddressModel model)
        {
            Analytics.TrackEvent("New Offline Sync Contact Address");
            Analytics.TrackEvent("Contact Address Opened");
            ContactAddressModel = model;
            IsEditing = false;
            // Contains goes through ContactAddressModel.Equals, the same comparison used for
            // change detection; a model built by the list page's add command is not yet in
            // Addresses, so IsEditing stays false for it.
            IsEditing = GrandParent.ContactModel.Addresses.Contains(ContactAddressModel);
            InitData();
        }

        public async Task ExecuteCancelCommand()
        {
            Analytics.TrackEvent("Contact Address Cancel Tapped");
            // With no differences from the snapshot, the page closes without asking.
            if (!ContactAddressModel.Equals(_contactAddressModelOriginal))
            {
                // A true response means the user chose Discard; Keep Editing returns and leaves
                // the page open.
                var response = await DisplayDiscardChanges(NotificationResources.ConfirmationLoseChangesTitle, NotificationResources.ConfirmationLoseChanges, "Discard", "Keep Editing");
                if (!response)
                {
                    return;
                }

                // The bound model may have been edited in place, so the entry at its position is
                // replaced with the unedited snapshot. Parent.Parent is the same tabbed page model
                // as GrandParent, so the index and the list match. A new address is not in the
                // list (index -1), so nothing is restored.
                var index = GrandParent.ContactModel.Addresses.IndexOf(ContactAddressModel);
                if (index != -1)
                {
                    Parent.Parent.ContactModel.Addresses.RemoveAt(index);
                    Parent.Parent.ContactModel.Addresses.Insert(index, _contactAddressModelOriginal);
                }
            }
            // Popping without a value gives the list page no model to refresh.
            PopModalPageModel();
        }

        public async Task ExecuteSaveCommand()
        {
            Analytics.TrackEvent("Contact Address Save Tapped");
            // A null message means every required field passed.
            var missingFieldsMessage = VerifyRequiredFields();
            if (missingFieldsMessage != null)
            {
                await AlertNotificationAsync(NotificationResources.WarningTitle, missingFieldsMessage);
                return;
            }

            // An unchanged model skips the table write but still pops with the model below.
            var hasChanges = !ContactAddressModel.Equals(_contactAddressModelOriginal);
            if (hasChanges)
            {
                DisplayLoading(LabelResources.Saving);
                // The write comes before the list add, so a new address already carries its table
                // Id when it shows up in the contact's list.
                await UpdateInsertContactAddress();
                // Existing addresses are already in the list and were edited in place; only new
                // ones need adding.
                if (!IsEditing)
                {
                    GrandParent.ContactModel.Addresses.Add(ContactAddressModel);
                }
                DismissLoading();
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully);
            }
            else
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
            }
            // The popped model reaches ContactAddressListPageModel.ReverseInit, which replaces its
            // matching entry.
            PopModalPageModel(ContactAddressModel);
        }

        public async Task ExecuteDeleteCommand()
        {
            Analytics.TrackEvent("Contact Address Remove Tapped");
            var response = await ConfirmDelete();
            if (response)
            {
                // The address leaves the contact's list first and is then written with IsInactive
                // set, so the record is updated in the offline table, not removed.
                GrandParent.ContactModel.Addresses.Remove(ContactAddressModel);
                ContactAddressModel.IsInactive = true;
                DisplayLoading(LabelResources.Deleting);
                await UpdateInsertContactAddress();
                DismissLoading();
                SuccessToastNotification(NotificationResources.SuccessDeletedSuccessfully);
                PopModalPageModel(ContactAddressModel);
            }
        }

        // Private Methods
        private void InitData()
        {
            // Each list is filled from the dictionary named in the second argument, scoped to the
            // contact's group.
            LoadAutoCompleteListValues(AddressTypeList, "AddressType", GroupId);
            LoadAutoCompleteListValues(StreetTypeList, "C_StreetType", GroupId);
            LoadAutoCompleteListValues(StreetDirectionList, "Direction", GroupId);
        }

        private void ExecuteAddressTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            ContactAddressModel.AddressType = selectedItem;
        }

        private void ExecuteStreetTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            ContactAddressModel.StreetType = selectedItem;
        }

        private void ExecuteStreetDirectionSelectedCommand(AutoCompleteObject selectedItem)
        {
            ContactAddressModel.StreetDirection = selectedItem;
        }

        // Validation and Update Methods
        private string VerifyRequiredFields()
        {
            // Each validator gets the builder, which starts with a header line. Combining with &=
            // calls every validator even after a failure, so all missing fields can appear in one
            // message.
            var isValid = true;
            var builder = new StringBuilder();
            builder.AppendLine("The following are required:");

            // Configs are looked up by control id, page id and group id, with the last argument as
            // the field's display label.
            var addressTypeFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlAddressType", FieldDefPageId, GroupId, "Address Type");
            var streetNumberFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbStreetNumber", FieldDefPageId, GroupId, "Street Number");
            var streetDirectionFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlStreetDirection", FieldDefPageId, GroupId, "Street Direction");
            var streetNameFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbStreetName", FieldDefPageId, GroupId, "Street Name");
            var streetTypeFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlStreetType", FieldDefPageId, GroupId, "Street Type");
            var aptSuiteFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbAptSte", FieldDefPageId, GroupId, "Apartment/Suite");
            var cityFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCity", FieldDefPageId, GroupId, "City");
            var stateFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbState", FieldDefPageId, GroupId, "State");
            var zipFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbZip", FieldDefPageId, GroupId, "Zip");
            var countryFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCountry", FieldDefPageId, GroupId, "Country");

            // Street name is checked in both layouts; in single-line mode it is the only check.
            isValid &= ValidateText(builder, streetNameFieldConfig, ContactAddressModel.StreetName);
            if (!IsSingleLineAddress)
            {
                isValid &= ValidateAutoCompleteObject(builder, addressTypeFieldConfig, ContactAddressModel.AddressType);
                isValid &= ValidateText(builder, streetNumberFieldConfig, ContactAddressModel.StreetNumber);
                isValid &= ValidateAutoCompleteObject(builder, streetDirectionFieldConfig, ContactAddressModel.StreetDirection);
                isValid &= ValidateAutoCompleteObject(builder, streetTypeFieldConfig, ContactAddressModel.StreetType);
                isValid &= ValidateText(builder, aptSuiteFieldConfig, ContactAddressModel.Apartment);
                isValid &= ValidateText(builder, cityFieldConfig, ContactAddressModel.City);
                isValid &= ValidateText(builder, stateFieldConfig, ContactAddressModel.State);
                isValid &= ValidateText(builder, zipFieldConfig, ContactAddressModel.Zip);
                isValid &= ValidateText(builder, countryFieldConfig, ContactAddressModel.Country);
            }

            // null tells ExecuteSaveCommand the address is valid; otherwise the header plus the
            // collected lines is shown as a warning.
            return isValid ? null : builder.ToString();
        }

        private async Task UpdateInsertContactAddress()
        {
            // The model is converted to a DTO and written through the offline sync table, which
            // inserts or updates the record.
            var contactAddress = ContactAddressModel.ToContactAddressDto();
            var table = _cacheManager.GetOfflineSyncTable<ContactAddress>();
            await table.InsertOrUpdateAsync(contactAddress);
            // The DTO's ContactAddressId is copied back so the model carries the id of the row
            // just written.
            ContactAddressModel.Id = contactAddress.ContactAddressId;
        }
    }
}
