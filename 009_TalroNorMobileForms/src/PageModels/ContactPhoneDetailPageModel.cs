/*
 * Drives a modal page for editing, creating or deleting one phone number of a contact. Init takes
 * the phone model from the list page, snapshots a clone for change detection, decides from
 * membership in the contact's PhoneNumbers whether this is an existing phone, and loads the phone
 * type choices. Save validates required fields, writes the model to the offline sync table and
 * appends new phones to the shared list. Cancel puts the snapshot back in place of edited data,
 * and Delete removes the phone from the list and writes it back marked inactive. Navigation
 * assumes this page was pushed from a ContactPhoneListPageModel whose own previous page is a
 * ContactTabbedPageModel.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO.Contact;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Forms;
using LabelResources = TalroNor.Mobile.Resources.LabelResources;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactPhoneDetailPageModel : TalroNorBasePageModel
    {
        private readonly IFieldDefFieldData _fieldDefData;
        private readonly ICacheManager _cacheManager;

        private ContactPhoneModel _contactPhone;
        /// <summary>
        /// Clone taken whenever ContactPhone is assigned a different model; Cancel and Save compare
        /// the live model against it to detect edits, and Cancel restores it into the list.
        /// </summary>
        private ContactPhoneModel _contactPhoneOriginal;
        private bool _isEditPhoneVisible;
        public ContactPhoneModel ContactPhone
        {
            get => _contactPhone;
            set
            {
                // The snapshot is refreshed only when the new value differs from the current one,
                // so reassigning an equal model keeps the earlier baseline.
                if (!Equals(_contactPhone, value))
                {
                    _contactPhone = value;
                    _contactPhoneOriginal = value.Clone();
                    RaisePropertyChanged(nameof(ContactPhone));
                }
            }
        }

        /// <summary>
        /// True when the phone already belongs to the contact's PhoneNumbers, false for a phone
        /// built by the list page's add command; Save uses it to decide whether to append the model
        /// to that list.
        /// </summary>
        public bool IsEditPhoneVisible
        {
            get => _isEditPhoneVisible;
            set
            {
                if (_isEditPhoneVisible != value)
                {
                    _isEditPhoneVisible = value;
                    RaisePropertyChanged(nameof(IsEditPhoneVisible));
                }
            }
        }

        public string TitleText => $"Phone Info for {GrandParent.ContactModel.FullName}";

        /// <summary>
        /// Both casts assume the navigation chain detail page, then list page, then tabbed contact
        /// page; any other previous page makes them throw InvalidCastException.
        /// </summary>
        public ContactPhoneListPageModel Parent => (ContactPhoneListPageModel) PreviousPageModel;

        public ContactTabbedPageModel GrandParent => (ContactTabbedPageModel)Parent.PreviousPageModel;

        public ICommand CancelCommand { get; }
        public ICommand SaveCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand PhoneTypeSelectedCommand { get; }

        public ObservableRangeCollection<AutoCompleteObject> PhoneTypeList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ContactPhoneDetailPageModel(IFieldDefFieldData fieldDefFieldData, ICacheManager cacheManager)
        {
            _fieldDefData = fieldDefFieldData;
            _cacheManager = cacheManager;

            CancelCommand = GetTapCommand(async () => await ExecuteCancelCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
            PhoneTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePhoneTypeSelectedCommand);
        }

        public void Init(ContactPhoneModel model)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("New Offline Sync Contact Phone");
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Phone Opened");

            // Assigning through the property also takes the snapshot used by Cancel and Save, so
            // this must run before any edits reach the model.
            ContactPhone = model;

            // A model passed from the list's selection is an element of PhoneNumbers and gives
            // true; a freshly built model from the add command is not yet in the list and gives
            // false.
            IsEditPhoneVisible = GrandParent.ContactModel.PhoneNumbers.Contains(model);

            InitPhoneTypeAutoComplete();
        }

        public void ExecutePhoneTypeSelectedCommand(AutoCompleteObject selectedItem)
        {
            ContactPhone.PhoneType = selectedItem;
        }

        public async Task ExecuteCancelCommand()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Phone Cancel Tapped");

            // An unchanged model skips the prompt and just closes the page.
            if (!ContactPhone.Equals(_contactPhoneOriginal))
            {
                var response = await DisplayDiscardChanges(NotificationResources.ConfirmationLoseChangesTitle, NotificationResources.ConfirmationLoseChanges, "Discard", "Keep Editing");

                if (!response)
                {
                    return;
                }

                // For an existing phone the live model is the list element edited in place, so
                // replacing it at the same index with the snapshot undoes the edits; a new phone
                // is not in the list, gives -1, and is simply dropped when the page closes.
                var index = Parent.Parent.ContactModel.PhoneNumbers.IndexOf(ContactPhone);
                if (index != -1)
                {
                    Parent.Parent.ContactModel.PhoneNumbers.RemoveAt(index);
                    Parent.Parent.ContactModel.PhoneNumbers.Insert(index, _contactPhoneOriginal);
                }
            }

            PopModalPageModel();
        }

        public async Task ExecuteSaveCommand()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Phone Save Tapped");

            // Validation runs before the change check, so missing required fields block even a
            // save with no edits.
            var validation = VerifyRequiredFields();
            if (validation != null)
            {
                await AlertNotificationAsync(NotificationResources.WarningTitle, validation);
                return;
            }

            if (!ContactPhone.Equals(_contactPhoneOriginal))
            {
                DisplayLoading(LabelResources.Saving);
                
                await UpdateInsertContactPhone();
                
                // A new phone joins the shared PhoneNumbers collection only after the write
                // completes; the list page sees it because it binds to that same collection.
                if (!IsEditPhoneVisible)
                {
                    GrandParent.ContactModel.PhoneNumbers.Add(ContactPhone);
                }

                DismissLoading();
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully, 3);
            }
            else
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
            }

            // The page closes with the model as its result both when changes were saved and when
            // nothing changed.
            PopModalPageModel(ContactPhone);
        }

        public async Task ExecuteDeleteCommand()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Phone Remove Tapped");

            var response = await ConfirmDelete();
            if (response)
            {
                // A soft delete: the phone leaves the visible list but is written to the offline
                // table with IsInactive set rather than removed from it.
                GrandParent.ContactModel.PhoneNumbers.Remove(ContactPhone);
                ContactPhone.IsInactive = true;
                DisplayLoading(LabelResources.Deleting);
                
                await UpdateInsertContactPhone();

                DismissLoading();
                SuccessToastNotification(NotificationResources.SuccessDeletedSuccessfully, 3);
                PopModalPageModel(ContactPhone);
            }
        }

        private void InitPhoneTypeAutoComplete()
        {
            LoadAutoCompleteListValues(PhoneTypeList, "PhoneType", Parent.GroupId);
        }

        private string VerifyRequiredFields()
        {
            // Each validator gets the shared builder and the field's config; combining with &=,
            // which does not short-circuit, runs all three checks so every failing field is
            // collected. If any check fails, the header line plus the collected entries is
            // returned; if all pass, null is returned.
            bool isValid = true;
            var failedFields = new System.Text.StringBuilder();
            failedFields.AppendLine("The following are required:");

            var ddlPhoneType = _fieldDefData.GetMobileFieldConfigByIdFromCache("ddlPhoneType", 15, Parent.GroupId, "Phone Type");
            var tbPhoneNumber = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbPhoneNumber", 15, Parent.GroupId, "Phone Number");
            var tbPhoneExt = _fieldDefData.GetMobileFieldConfigByIdFromCache("tbPhoneExt", 15, Parent.GroupId, "Phone EXt.");

            isValid &= ValidateAutoCompleteObject(failedFields, ddlPhoneType, ContactPhone.PhoneType);
            isValid &= ValidateText(failedFields, tbPhoneNumber, ContactPhone.PhoneNumber);
            isValid &= ValidateText(failedFields, tbPhoneExt, ContactPhone.Extension);

            if (!isValid)
            {
                return failedFields.ToString();
            }

            return null;
        }

        /// <summary>
        /// Converts the model to a DTO, inserts or updates it in the offline sync table, then
        /// copies ContactPhoneId from the DTO back to the model so a newly inserted phone carries
        /// the id the write left on the DTO.
        /// </summary>
        private async Task UpdateInsertContactPhone()
        {
            var dto = ContactPhone.ToContactPhoneDto();
            var table = _cacheManager.GetOfflineSyncTable<ContactPhone>();
            await table.InsertOrUpdateAsync(dto);

            ContactPhone.Id = dto.ContactPhoneId;
        }
    }
}
