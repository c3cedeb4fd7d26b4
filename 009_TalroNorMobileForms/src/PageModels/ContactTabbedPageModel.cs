/*
 * Drives the tabbed page for editing one contact of a report. The page model is reached from a
 * contact list, which is in turn reached from a report page, and it relies on that two-step
 * PreviousPageModel chain for the report, its contact list, its group and its read-only state.
 * Init sets the contact and builds the toolbar and the four child tabs. It then loads cautions,
 * the measurement setting and the contact's picture. Close, Save and Delete write the contact DTO
 * and its digital media to offline sync tables, run the report's Sync, and reload the model from
 * the cache. A cloned snapshot of the contact and of its media is taken on every assignment, and
 * comparing against it decides whether anything changed.
 */
using Melberel.DataSync.Client;
using Prirotix.Mobile.Core;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Contact;
using TELRETIA.Portable.DTO.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactTabbedPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Supplies the offline sync tables for contacts, addresses and digital media; every read
        /// and write in this class goes through it.
        /// </summary>
        private readonly ICacheManager _cacheManager;
        private readonly IFieldDefFieldData _fieldDefFieldData;
        private readonly IContactModelFactory _contactModelFactory;
        private readonly IDigitalMediaData _digitalMediaData;
        private readonly ISystemSettingsData _systemSettingsData;

        #region Properties

        /// <summary>
        /// When true, closing skips the unsaved-changes prompt and instead syncs and reloads before
        /// leaving; Save and Delete reset it to false.
        /// </summary>
        public bool IsDriversLicenseScanAutoSave { get; set; }

        private IList<Page> _tabPageList;
        public IList<Page> TabPageList
        {
            get => _tabPageList;
            set
            {
                if (!Equals(_tabPageList, value))
                {
                    _tabPageList = value;
                    RaisePropertyChanged();
                }
            }
        }

        public event EventHandler ContactModelChanged;

        /// <summary>
        /// Page id passed with every field-config lookup in VerifyRequiredFields, taken from the
        /// enum value cast to int.
        /// </summary>
        public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.EntityContactSingle;

        private ContactModel _contactModel;
        public ContactModel ContactModel
        {
            get => _contactModel;
            set
            {
                _contactModel = value;
                // Every assignment, including reloads after a save, re-clones the new value as the
                // baseline for HasChanges, so edits made before the next assignment are the only
                // ones detected.
                _contactModelOriginal = value!=null? (ContactModel)value.Clone() : null;
                RaisePropertyChanged();
                // Raised after the snapshot is taken so that listeners, such as the child tabs,
                // see the new model together with a fresh baseline.
                ContactModelChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Clone of the last assigned contact; Close Without Saving puts it back into the report's
        /// contact list to undo in-place edits.
        /// </summary>
        private ContactModel _contactModelOriginal;

        private ContactDigitalMedia _contactDigitalMedia;
        public ContactDigitalMedia ContactDigitalMedia
        {
            get => _contactDigitalMedia;
            set
            {
                _contactDigitalMedia = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Baseline for media changes; set by InitContactDigitalMedia and marked inactive by
        /// RemoveContactDigitalMedia so that UpdateInsertContact can persist the removal.
        /// </summary>
        public ContactDigitalMedia ContactDigitalMediaOriginal { get; private set; }
        private bool _hasCautions;
        public bool HasCautions
        {
            get => _hasCautions;
            set
            {
                if (_hasCautions != value)
                {
                    _hasCautions = value;
                    RaisePropertyChanged();
                }
            }
        }


        /// <summary>
        /// Scanning is offered only to logins with the feature and only until the contact has been
        /// saved once; IsContactSaved raises change notification for this property as well.
        /// </summary>
        public bool HasDriversLicenseScanFeature => ZenmerelMobileSession.LoginData.HasDriversLicenseScan && !IsContactSaved;

        private bool _isContactSavedOrIsOffline;
        public bool IsContactSavedOrIsOffline
        {
            get =>_isContactSavedOrIsOffline;
            set
            {
                if (_isContactSavedOrIsOffline != value)
                {
                    _isContactSavedOrIsOffline = value;
                    RaisePropertyChanged();
                }
            }
        }

        private bool _isContactSaved;
        public bool IsContactSaved
        {
            get => _isContactSaved;
            set
            {
                if (_isContactSaved != value)
                {
                    _isContactSaved = value;
                    RaisePropertyChanged();
                    // HasDriversLicenseScanFeature has no setter, so bindings only refresh when
                    // its input changes here.
                    RaisePropertyChanged(nameof(HasDriversLicenseScanFeature));
                }
            }
        }

        private IList<ToolbarItem> _toolBarItemList;

        public IList<ToolbarItem> ToolBarItemList
        {
            get => _toolBarItemList;
            set
            {
                if (!Equals(_toolBarItemList, value))
                {
                    _toolBarItemList = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Assumes this page was pushed from a ContactListPageModel; any other previous page makes
        /// the cast throw.
        /// </summary>
        public ContactListPageModel Parent => (ContactListPageModel)PreviousPageModel;

        /// <summary>
        /// The report comes from two levels back: this page, then the contact list, then its
        /// parent.
        /// </summary>
        public IReportModel ReportModel => Parent.Parent.ReportModel;

        /// <summary>
        /// Read-only state is taken from the page two levels back, which must implement
        /// IReportTabbedPageModel.
        /// </summary>
        public bool IsReadOnly => ((IReportTabbedPageModel) PreviousPageModel.PreviousPageModel).IsReadOnly;

        public ICommand SaveCommand { get; }

        public ICommand DeleteCommand { get; }

        #endregion

        public ContactTabbedPageModel(ICacheManager cacheManager, IFieldDefFieldData fieldDefFieldData, IContactModelFactory contactModelFactory, IDigitalMediaData digitalMediaData, ISystemSettingsData systemSettingsData)
        {
            _cacheManager = cacheManager;
            _fieldDefFieldData = fieldDefFieldData;
            _contactModelFactory = contactModelFactory;
            _digitalMediaData = digitalMediaData;
            _systemSettingsData = systemSettingsData;

            // Each command wraps an async method through GetTapCommand; CloseCommand is declared
            // in a base class and is also bound to the toolbar.
            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());

            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());

            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
        }

        #region Methods

        /// <summary>
        /// Expects the page model chain to be in place, because the toolbar, the tabs and
        /// InitContactFields all reach through Parent or PreviousPageModel.
        /// </summary>
        public async Task Init(ContactModel contact)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("New Offline Sync Contact");
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Opened");

            // Assigning first is required: the toolbar, the tabs and the later lookups all read
            // ContactModel.
            ContactModel = contact;
            SetupToolbarItems();
            SetupTabs();
            // Only contacts already known by entity id (greater than zero) have cautions to fetch;
            // the factory result replaces the model and resets its baseline.
            if (ContactModel.EntityId>0)
            {
                ContactModel = await _contactModelFactory.GetCautionsAndTrespasses(ContactModel);
            }
            
            var theMeasurementSystem = _systemSettingsData.GetIndividualSystemSetting(ContactModel.GroupId, "MeasurementSystem");
            // A missing setting gives a null comparison result, so IsMetric stays false; the value
            // is upper-cased so "metric" and "Metric" also match.
            ContactModel.IsMetric = theMeasurementSystem?.Data.ToUpper() == "METRIC";

            System.Console.WriteLine($"IsMetric: {ContactModel.IsMetric}");

            InitContactDigitalMedia();

            InitContactFields();

            // Keeps IsContactSavedOrIsOffline current when the app switches between online and
            // offline mode.
            OfflineManager.OfflineModeChanged += OnOfflineModeChanged;
        }

        public async Task ExecuteCloseCommand()
        {
            // Defaults to leaving without a prompt, which is what read-only or scan-auto-save
            // pages and unchanged contacts get.
            var selection = "Close Without Saving";
            if (!IsReadOnly && !IsDriversLicenseScanAutoSave)
            {
                // VerifyRequiredFields returns null when valid, so any non-blank text means
                // required fields are missing and the user is asked even with no edits.
                if (HasChanges() || !string.IsNullOrWhiteSpace(VerifyRequiredFields()))
                {
                    // Choosing Cancel or dismissing the sheet returns a value that falls through
                    // to the default case, leaving the page open.
                    selection = await DisplayActionSheet("Close", "Cancel", null, new string[] { "Save & Close", "Save & Add New", "Close Without Saving" });
                }
            }

            switch (selection)
            {
                case "Save & Close":
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Save & Close Tapped");
                    // A failed validation keeps the page open; the contact is popped back to the
                    // list only after a successful save.
                    if (!await ExecuteSaveCommand(true)) break;
                    PopPageModel(ContactModel);
                    break;

                case "Save & Add New":
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Save & Add New Tapped");
                    if (!await ExecuteSaveCommand()) break;
                    // Builds an empty contact linked to the same report; Guid.Parse throws if
                    // ReportModel.ReportId is not a valid GUID.
                    var contactDto = new global::TELRETIA.Portable.DTO.Contact.Contact { ReportId = Guid.Parse(ReportModel.ReportId) };
                    contactDto.Recorder = CurrentUserId;
                    ContactModel = _contactModelFactory.Create(contactDto, Parent.GroupId);

                    // Setup contact digital media
                    ContactDigitalMedia = null;
                    // Clearing the media first matters: a new contact has no entity id, so
                    // InitContactDigitalMedia creates a fresh blank picture only when the current
                    // one is null.
                    InitContactDigitalMedia();

                    // Setup contact fields
                    InitContactFields();

                    break;

                case "Close Without Saving":
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Close Without Saving Tapped");
                    // Undoes in-place edits by putting the cloned snapshot back at the same list
                    // position; a contact not in the list, with index -1, is left alone.
                    if (!IsReadOnly && HasChanges() && !IsDriversLicenseScanAutoSave)
                    {
                        var index = ReportModel.Contacts.IndexOf(ContactModel);
                        if (index != -1)
                        {
                            ReportModel.Contacts.RemoveAt(index);
                            ReportModel.Contacts.Insert(index, _contactModelOriginal);
                        }
                    }

                    // A scan may already have written data, so the cache is synced and the model
                    // reloaded before leaving.
                    if (IsDriversLicenseScanAutoSave)
                    {
                        DisplayLoading("Processing Scan Info");
                        await Parent.Parent.Sync();
                        RefreshChanges();
                        DismissLoading();
                        IsDriversLicenseScanAutoSave = false;
                    }

                    InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoNoChangesWereMade);
                    // Pops without passing the contact back, unlike the save and delete paths.
                    PopPageModel();
                    break;

                default:
                    break;
            }
        }

        public async Task ExecuteDeleteCommand()
        {
            // Reset first so that a scan-saved contact being deleted does not also take the
            // auto-save path when closing.
            IsDriversLicenseScanAutoSave = false;
            if (await ConfirmDelete())
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Remove Tapped");
                DisplayLoading(global::TalroNor.Mobile.Resources.LabelResources.Deleting);
                // Deletion is a soft delete: the contact is written as inactive and then synced,
                // not removed from the table.
                ContactModel.IsInactive = true;
                // ToList takes a copy, so RemoveRange does not enumerate the same collection it is
                // emptying.
                ContactModel.PhoneNumbers.RemoveRange(ContactModel.PhoneNumbers.ToList());
                ContactModel.Addresses.RemoveRange(ContactModel.Addresses.ToList());
                await UpdateInsertContact();
                await Parent.Parent.Sync();

                // Removed from the in-memory report only after the sync, then returned to the list
                // page so it can update.
                ReportModel.Contacts.Remove(ContactModel);
                PopPageModel(ContactModel);
                DismissLoading();
            }
        }

        /// <summary>
        /// Returns false only when required fields are missing; an unchanged contact still counts
        /// as success after a toast.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand(bool bypassValidation = false)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Save Tapped");
            var mobileFieldErrors = VerifyRequiredFields();
            // Any non-null text means at least one validator failed; the whole message is shown in
            // one alert.
            if (mobileFieldErrors!= null)
            {
                await AlertNotificationAsync(Common.Mobile.Resources.NotificationResources.WarningTitle, mobileFieldErrors);
                return false;
            }

            IsDriversLicenseScanAutoSave = false;
            if (HasChanges())
            {
                DisplayLoading(global::TalroNor.Mobile.Resources.LabelResources.Saving);
                // Flags are set before the write so bindings update while the loading indicator is
                // shown.
                IsContactSavedOrIsOffline = true;
                IsContactSaved = true;
                await UpdateInsertContact();
                await Parent.Parent.Sync();
                // Reloads the contact from the offline table after sync, replacing the model and
                // both snapshots with the stored values.
                RefreshChanges();
                DismissLoading();
                return true;
            }

            InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoNoChangesWereMade);
            return true;
        }

        public void ShowCautions()
        {
            // Passes the current model to the modal caution page.
            PushModalPageModel<ContactCautionPageModel>(ContactModel);
        }

        public async Task UpdateInsertContact()
        {
            var contactDto = ContactModel.ToContactDto();
            // A ContactId below 1 marks a contact not yet stored; only those record whether they
            // were created while offline.
            if (contactDto.ContactId < 1)
            {
                contactDto.IsCreatedOffline = OfflineManager.IsOfflineMode;
            }
            
            IDataSyncTable<global::TELRETIA.Portable.DTO.Contact.Contact> table = _cacheManager.GetOfflineSyncTable<global::TELRETIA.Portable.DTO.Contact.Contact>();
            await table.InsertOrUpdateAsync(contactDto);

            // Media is written only when it differs from its baseline, such as after a removal, a
            // new picture or a server load.
            if (!Equals(ContactDigitalMediaOriginal, ContactDigitalMedia))
            {
                IDataSyncTable<ContactDigitalMedia> contactDigitalMediaTable = _cacheManager.GetOfflineSyncTable<ContactDigitalMedia>();

                // The replaced picture is first written back as inactive, which is how
                // RemoveContactDigitalMedia's removal reaches the table.
                if (ContactDigitalMediaOriginal?.IsInactive ?? false)
                {
                    await contactDigitalMediaTable.InsertOrUpdateAsync(ContactDigitalMediaOriginal);
                }

                // A blank picture, with no Data, is not stored, so a removal alone writes only the
                // inactive original.
                if (!string.IsNullOrWhiteSpace(ContactDigitalMedia.Data))
                {
                    // Links the picture to the contact by the DTO's ContactId, read after the
                    // contact row has been written.
                    ContactDigitalMedia.ParentId = contactDto.ContactId.ToString();
                    await contactDigitalMediaTable.InsertOrUpdateAsync(ContactDigitalMedia);
                }
            }

            // Adds new contacts to the report so that the Contains checks in InitContactFields and
            // SetIsContactSavedOrIsOffline see them as saved.
            if (!ReportModel.Contacts.Contains(ContactModel))
            {
                ReportModel.Contacts.Add(ContactModel);
            }
        }

        public async Task UpdateInsertDriversLicenseContactAddress(ContactAddressModel contactAddressModel)
        {
            var contactAddress = contactAddressModel.ToContactAddressDto();

            IDataSyncTable<ContactAddress> table = _cacheManager.GetOfflineSyncTable<ContactAddress>();
            await table.InsertOrUpdateAsync(contactAddress);
            // Copies the DTO's ContactAddressId back to the model after the write so the model and
            // the stored row share the id.
            contactAddressModel.Id = contactAddress.ContactAddressId;
        }

        public void RemoveContactDigitalMedia(bool sync = false)
        {
            // Only a picture that has a non-empty DigitalMediaId is marked inactive; a picture
            // that was never stored has nothing to deactivate.
            if (ContactDigitalMediaOriginal != null &&
                ContactDigitalMediaOriginal.DigitalMediaId != Guid.Empty)
            {
                ContactDigitalMediaOriginal.IsInactive = true;
            }
            
            IDataSyncTable<ContactDigitalMedia> table = _cacheManager.GetOfflineSyncTable<ContactDigitalMedia>();
            // Looks for the first cached media record whose ParentId is the text form of
            // Guid.Empty and rewrites it with ItemTypeId 1.
            var placeholderCDM = table.FirstOrDefault(c => c.ParentId == Guid.Empty.ToString());
            if (placeholderCDM != default)
            {
                placeholderCDM.ItemTypeId = 1;
                // The method is synchronous, so it blocks for at most 100 milliseconds on the
                // write and does not await it.
                table.InsertOrUpdateAsync(placeholderCDM).Wait(100);
            }

            // Replacing the current media with a blank one makes it differ from the baseline, so
            // the next UpdateInsertContact stores the removal.
            ContactDigitalMedia = new global::TELRETIA.Portable.DTO.Contact.ContactDigitalMedia();
        }

        public async Task SaveSearchedContact(ContactModel selectedContact)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Searched and Saved To Server");
            //Ensure that we don't lose Report wiring
            var referenceId = ContactModel.ReferenceId;
            var recordDate = ContactModel.RecordDate;

            //Now wait for Actual Select Task
            ContactModel = selectedContact;

            //Reset Report Wiring
            ContactModel.ReferenceId = referenceId;
            ContactModel.ReportId = ReportModel.ReportId;
            ContactModel.RecordDate = recordDate;

            DisplayLoading(global::TalroNor.Mobile.Resources.LabelResources.Saving);

            // Digital media is fetched only when the search result says it has a picture;
            // otherwise the current media is kept.
            if (selectedContact.HasDigitalMedia)
            {
                await LoadContactDigitalMediaFromServer(selectedContact);
            }

            await UpdateInsertContact();
            await Parent.Parent.Sync();
            DismissLoading();
            IsContactSavedOrIsOffline = true;
            IsContactSaved = true;
            // Reloads from the cache by ReferenceId, which is why the original ReferenceId was
            // carried over to the selected contact.
            RefreshChanges();
        }

        public void RefreshChanges()
        {
            IDataSyncTable<global::TELRETIA.Portable.DTO.Contact.Contact> table = _cacheManager.GetOfflineSyncTable<global::TELRETIA.Portable.DTO.Contact.Contact>();
            // Finds the stored contact by ReferenceId; the factory receives null if no row
            // matches.
            var updatedContact = table.FirstOrDefault(p => p.ReferenceId == ContactModel.ReferenceId);

            // Rebuilding through the setter resets the change baseline, and the picture is then
            // reloaded for the new entity id.
            ContactModel = _contactModelFactory.Create(updatedContact, Parent.GroupId);
            InitContactDigitalMedia();
        }

        public void SetIsContactSavedOrIsOffline()
        {
            // Offline mode counts as saved for this flag, because in that mode any contact can
            // only be kept locally; otherwise membership in the report's contact list decides it.
            IsContactSavedOrIsOffline = OfflineManager.IsOfflineMode || Parent.Parent.ReportModel.Contacts.Contains(ContactModel);
        }

        #endregion

        #region Privates

        private void InitContactDigitalMedia()
        {
            // Only stored contacts, with an entity id above zero, can have a picture in the cache;
            // the first active one whose ParentId is that id is used.
            if (ContactModel.EntityId > 0)
            {
                IDataSyncTable<ContactDigitalMedia> table = _cacheManager.GetOfflineSyncTable<ContactDigitalMedia>();
                var contactDigitalMedia = table.FirstOrDefault(p => p.ParentId == ContactModel.EntityId.ToString() && !p.IsInactive);

                ContactDigitalMedia = contactDigitalMedia;
                ContactDigitalMediaOriginal = (ContactDigitalMedia)contactDigitalMedia?.Clone();
            }

            // Covers both a stored contact with no picture and a new contact; if a non-null
            // picture is already set for a new contact, it is kept unchanged.
            if (ContactDigitalMedia == null)
            {
                ContactDigitalMedia = new ContactDigitalMedia
                {
                    ParentId = ContactModel.EntityId.ToString()
                };

                // The blank picture gets its own clone as baseline, so an untouched blank never
                // counts as a change.
                ContactDigitalMediaOriginal = (ContactDigitalMedia)ContactDigitalMedia?.Clone();
            }
        }

        private async Task LoadContactDigitalMediaFromServer(ContactModel selectedContact)
        {
            DigitalMediaManager digitalMediaManager = null;

            if (selectedContact.EntityId > 0)
            {
                // Tries the thumbnail linked to the contact's entity id first, passing the fixed
                // arguments -1 and 106.
                digitalMediaManager = await _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync(selectedContact.EntityId.ToString(), -1, 106);
            }

            // Falls back to the master-name record only when the first lookup returned no image
            // data and a master name id exists.
            if (string.IsNullOrWhiteSpace(digitalMediaManager?.DigitalMediaData) && selectedContact.MasterNameId > 0)
            {
                digitalMediaManager = await _digitalMediaData.GetDigitalMediaForEntityAsync(selectedContact.MasterNameId, -1);
            }

            if (!string.IsNullOrWhiteSpace(digitalMediaManager?.DigitalMediaData))
            {
                // Size is the decoded byte count, so an 8-character base64 string without padding
                // gives 6; invalid base64 throws FormatException.
                var imageBytes = Convert.FromBase64String(digitalMediaManager.DigitalMediaData);
                // Only the current media is replaced and its baseline is left as it was, so
                // UpdateInsertContact sees a difference and stores the loaded picture.
                ContactDigitalMedia = new ContactDigitalMedia
                {
                    Data = digitalMediaManager.DigitalMediaData,
                    Size = imageBytes.Length,
                    FormerFilename = digitalMediaManager.FormerFilename,
                    Extension = digitalMediaManager.Extension,
                    ContentType = digitalMediaManager.ContentType,
                    Title = digitalMediaManager.Title,
                    Detail = digitalMediaManager.Detail,
                    HideUploadNotification = true
                };
            }
        }

        private void InitContactFields()
        {
            SetIsContactSavedOrIsOffline();
            // Same membership test as SetIsContactSavedOrIsOffline, but this flag ignores offline
            // mode.
            IsContactSaved = Parent.Parent.ReportModel.Contacts.Contains(ContactModel);
            // A null list gives a null count, and null > 0 is false, so missing lists count as
            // having no cautions.
            HasCautions = ContactModel.Trespasses?.Count > 0 || ContactModel.EntityUseCautions?.Count > 0 || ContactModel.MasterUseCautions?.Count > 0;
        }

        void OnOfflineModeChanged(object sender, EventArgs __) => SetIsContactSavedOrIsOffline(); 

        private string VerifyRequiredFields()
        {
            bool valid = true;
            var errors = new StringBuilder();
            errors.AppendLine("The following are required:");

            // Each config is looked up by control id, page id, the contact's group and a display
            // label; that label is what the error text can list.
            var firstNameMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbFirstName", FieldDefPageId, ContactModel.GroupId,"First");
            var middleNameMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbMiddleName", FieldDefPageId, ContactModel.GroupId, "Middle");
            var lastNameMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbLastName", FieldDefPageId, ContactModel.GroupId, "Last");
            var dateOfBirthMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("dateDOB", FieldDefPageId, ContactModel.GroupId, "D.O.B.");
            var ssnMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbSSNumber", FieldDefPageId, ContactModel.GroupId, "SSN");
            var driversLicenseMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbDriversLicense", FieldDefPageId, ContactModel.GroupId, "Drivers License");
            var driversLicenseStateMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbDriversLicenseState", FieldDefPageId, ContactModel.GroupId, "Drivers License State");
            var contactTypeMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlContactType", FieldDefPageId, ContactModel.GroupId, "ContactType");
            var emailMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("txtEmail", FieldDefPageId, ContactModel.GroupId, "Email");
            var genderMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlGender", FieldDefPageId, ContactModel.GroupId, "Gender");
            var raceMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlRace", FieldDefPageId, ContactModel.GroupId, "Race");
            var hairColorMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlHaircolor", FieldDefPageId, ContactModel.GroupId, "Hair Color");
            var eyeColorMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlEyeColor", FieldDefPageId, ContactModel.GroupId, "Eye Color");
            var approxAgeMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlAge", FieldDefPageId, ContactModel.GroupId, "Approx. Age");
            var heightMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbHeight", FieldDefPageId, ContactModel.GroupId, "Height");
            var weightMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbWeight", FieldDefPageId, ContactModel.GroupId, "Weight");
            var buildMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlBuild", FieldDefPageId, ContactModel.GroupId, "Build");
            var clothingMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbClothing", FieldDefPageId, ContactModel.GroupId, "Clothing");
            var demeanorMobileFieldConfig = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddlDemeanor", FieldDefPageId, ContactModel.GroupId, "Demeanor");

            // The &= operator does not short-circuit, so every validator runs and all missing
            // fields are gathered into one message.
            valid &= ValidateText(errors, firstNameMobileFieldConfig, ContactModel.FirstName);
            valid &= ValidateText(errors, middleNameMobileFieldConfig, ContactModel.MiddleName);
            valid &= ValidateText(errors, lastNameMobileFieldConfig, ContactModel.LastName);
            valid &= ValidateDateOfBirth(errors, dateOfBirthMobileFieldConfig, ContactModel.DateOfBirth);
            valid &= ValidateText(errors, ssnMobileFieldConfig, ContactModel.SSN);
            valid &= ValidateText(errors, driversLicenseMobileFieldConfig, ContactModel.DriversLicense);
            valid &= ValidateText(errors, driversLicenseStateMobileFieldConfig, ContactModel.DriversLicenseState);
            valid &= ValidateText(errors, emailMobileFieldConfig, ContactModel.Email);
            valid &= ValidateText(errors, clothingMobileFieldConfig, ContactModel.Clothing);
            valid &= ValidateAutoCompleteObject(errors, contactTypeMobileFieldConfig, ContactModel.ContactType);
            valid &= ValidateAutoCompleteObject(errors, genderMobileFieldConfig, ContactModel.Gender);
            valid &= ValidateAutoCompleteObject(errors, raceMobileFieldConfig, ContactModel.RaceEthnicity);
            valid &= ValidateAutoCompleteObject(errors, hairColorMobileFieldConfig, ContactModel.HairColor);
            valid &= ValidateAutoCompleteObject(errors, eyeColorMobileFieldConfig, ContactModel.EyeColor);
            valid &= ValidateAutoCompleteObject(errors, approxAgeMobileFieldConfig, ContactModel.ApproximateAge);
            valid &= ValidateAutoCompleteObject(errors, buildMobileFieldConfig, ContactModel.Build);
            valid &= ValidateAutoCompleteObject(errors, demeanorMobileFieldConfig, ContactModel.Demeanor);
            valid &= ValidateNumber(errors, heightMobileFieldConfig, ContactModel.Height);
            valid &= ValidateNumber(errors, weightMobileFieldConfig, ContactModel.Weight);

            // Null means valid; otherwise the text starts with the header line, followed by
            // whatever the validators appended.
            return valid ? null : errors.ToString();

        }

        private bool HasChanges()
        {
            // Compares the model and the picture with their cloned baselines, and also reports a
            // change when RetrySaveToServer returns true.
            return !(Equals(_contactModel, _contactModelOriginal)
                && Equals(ContactDigitalMedia, ContactDigitalMediaOriginal)) || RetrySaveToServer();
        }

        private void SetupToolbarItems()
        {
            var toolbarItemList = new List<ToolbarItem>()
            {
                new ToolbarItem()
                {
                    Text = "Close",
                    Command = CloseCommand
                }
            };

            // Read-only reports get only a Close button; Save is added for editable ones.
            if (!IsReadOnly)
            {
                toolbarItemList.Add(new ToolbarItem()
                {
                    Text = "Save",
                    Command = SaveCommand
                });
            }

            ToolBarItemList = toolbarItemList;

        }

        private void SetupTabs()
        {
            // Each tab's page model receives this page model as init data, and the order of the
            // list sets the tab order.
            var pageList = new List<Page>()
            {
                ResolvePageModel<ContactDetailPageModel>(null, this),
                ResolvePageModel<ContactDescriptionPageModel>(null, this),
                ResolvePageModel<ContactAddressListPageModel>(null, this),
                ResolvePageModel<ContactPhoneListPageModel>(null, this),
            };

            TabPageList = pageList;

        }


        #endregion
    }
}
