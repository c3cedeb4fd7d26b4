/*
 * Drives the screen for viewing, creating and editing one incident file participant, a Personnel,
 * Contact or Subject person linked to an incident file through a participant assignment row. Init
 * builds an editable model from the assignment DTO through the factory and snapshots a clone of
 * it. It then derives the read-only flags from the parent list page, offline mode and user
 * permissions, and fills the property and role pickers. Saving first has the parent save the
 * incident file, then writes the person record, then the assignment row, then syncs and rebuilds
 * the model from the stored row. Every assignment to IncidentFileParticipantModel resets the
 * snapshot that change detection and "Close Without Saving" compare against.
 */
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories.iTrak;
using TalroNor.Mobile.Forms.Models.iTrak;
using Xamarin.Forms;
using Common.Mobile.Resources;

using MR = Common.Mobile.Resources.NotificationResources;
using LR = TalroNor.Mobile.Resources.LabelResources;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    public class IncidentFileParticipantDetailPageModel : ITrakBasePageModel
    {
        readonly IPersonData _personData;
        readonly IIncidentFileModelFactory _incidentFileModelFactory;
        readonly IDropdownData _dropdownData;
        IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();
        IncidentFileParticipant _incidentFileParticipant;
        IncidentFileParticipantModel _incidentFileParticipantModel;
        /// <summary>
        /// Baseline copy taken whenever IncidentFileParticipantModel is assigned; HasChanges
        /// compares against it, and "Close Without Saving" restores it.
        /// </summary>
        IncidentFileParticipantModel _incidentFileParticipantModelOriginal;
        bool _isReadOnly;
        bool _isPersonReadOnly;
        bool _isGlobalReadOnly;
        bool _isPropertyReadOnly;
        /// <summary>
        /// Set once in Init from an empty PersonId; it decides whether the close action sheet
        /// offers "Save &amp; Add New".
        /// </summary>
        bool _isCreatingNewPerson;
        bool _allowPropertyToBeCleared;

        #region Properties

        /// <summary>
        /// Casts the page this one was pushed from, so the page must be opened from a page model
        /// that implements IIncidentFileParticipantListPageModel or every access throws
        /// InvalidCastException.
        /// </summary>
        public IIncidentFileParticipantListPageModel Parent => (IIncidentFileParticipantListPageModel)PreviousPageModel;

        public IncidentFileModel IncidentFileModel => Parent.IncidentFileModel;

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged(nameof(IsReadOnly));
                }
            }
        }

        public bool IsPersonReadOnly
        {
            get { return _isPersonReadOnly; }
            set
            {
                if (_isPersonReadOnly != value)
                {
                    _isPersonReadOnly = value;
                    RaisePropertyChanged(nameof(IsPersonReadOnly));
                }
            }
        }

        public bool IsGlobalReadOnly
        {
            get { return _isGlobalReadOnly; }
            set
            {
                if (_isGlobalReadOnly != value)
                {
                    _isGlobalReadOnly = value;
                    RaisePropertyChanged(nameof(IsGlobalReadOnly));
                }
            }
        }

        public bool AllowPropertyToBeCleared
        {
            get { return _allowPropertyToBeCleared; }
            set
            {
                if (_allowPropertyToBeCleared != value)
                {
                    _allowPropertyToBeCleared = value;
                    RaisePropertyChanged(nameof(AllowPropertyToBeCleared));
                }
            }
        }

        public IList<ToolbarItem> ToolBarItemList
        {
            get { return _toolBarItemList; }
            set
            {
                if (!Equals(_toolBarItemList, value))
                {
                    _toolBarItemList = value;
                    RaisePropertyChanged(nameof(ToolBarItemList));
                }
            }
        }

        /// <summary>
        /// Assignment always raises PropertyChanged and re-clones the baseline, so any new value,
        /// including a reload after saving, starts with HasChanges false.
        /// </summary>
        public IncidentFileParticipantModel IncidentFileParticipantModel
        {
            get { return _incidentFileParticipantModel; }
            set
            {
                _incidentFileParticipantModel = value;
                _incidentFileParticipantModelOriginal = value?.Clone();
                RaisePropertyChanged(nameof(IncidentFileParticipantModel));
            }
        }

        public ObservableRangeCollection<AutoCompleteObject> PropertyList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> PrimaryRoleList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public ObservableRangeCollection<AutoCompleteObject<Dropdown>> SecondaryRoleList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject<Dropdown>>();

        public bool IsPropertyReadOnly
        {
            get => _isPropertyReadOnly;

            set
            {
                if (_isPropertyReadOnly != value)
                {
                    _isPropertyReadOnly = value;
                    RaisePropertyChanged(nameof(IsPropertyReadOnly));
                }
            }
        }

        #endregion

        #region Default Props

        /// <summary>
        /// Maps an empty PropertyGUID to null so that permission checks receive "no property"
        /// instead of Guid.Empty.
        /// </summary>
        Guid? ParticipantPropertyGuid
        {
            get
            {
                if (IncidentFileParticipantModel.PropertyGUID != Guid.Empty) { return IncidentFileParticipantModel.PropertyGUID; }
                else { return default; }
            }
        }

        /// <summary>
        /// Falls back to the incident file's department when the participant has none; if both are
        /// null, .Value throws InvalidOperationException.
        /// </summary>
        Guid ParticipantDepartmentGuid => IncidentFileParticipantModel.DepartmentGUID ?? IncidentFileModel.DepartmentGUID.Value;
        #endregion

        #region Commands

        public ICommand SaveCommand { get; }

        public ICommand PropertySelectedCommand { get; }

        public ICommand PrimaryRoleSelectedCommand { get; }

        public ICommand SecondaryRoleSelectedCommand { get; }

        #endregion

        /// <summary>
        /// CloseCommand is inherited and is set here along with the page's own commands, so the
        /// toolbar built in Init can bind to both.
        /// </summary>
        public IncidentFileParticipantDetailPageModel(IPersonData personData,
                                                IIncidentFileModelFactory incidentFileModelFactory,
                                                IDropdownData dropdownData)
        {
            _personData = personData;
            _incidentFileModelFactory = incidentFileModelFactory;
            _dropdownData = dropdownData;

            CloseCommand = GetTapCommand(async () => { await ExecuteCloseCommand(); });
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
            PropertySelectedCommand = GetTapCommand<AutoCompleteObject>(ExecutePropertySelectedCommand);
            PrimaryRoleSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecutePrimaryRoleSelectedCommand);
            SecondaryRoleSelectedCommand = GetTapCommand<AutoCompleteObject<Dropdown>>(ExecuteSecondaryRoleSelectedCommand);
        }

        /// <summary>
        /// Order matters: the model must exist before any flag is derived, IsReadOnly must be set
        /// before GetIsGlobalReadOnly reads it, and the property list reads PersonType and PersonId
        /// from the model.
        /// </summary>
        public void Init(IncidentFileParticipant incidentFileParticipant)
        {
            Analytics.TrackEvent("Participant Detail Opened");

            _incidentFileParticipant = incidentFileParticipant;

            // Assigning the property also takes the baseline clone used by HasChanges.
            IncidentFileParticipantModel = _incidentFileModelFactory.CreateParticipant(incidentFileParticipant, IncidentFileModel.DepartmentGUID);

            _isCreatingNewPerson = IncidentFileParticipantModel.PersonId == Guid.Empty;

            IsReadOnly = Parent.IsReadOnly;
            IsPersonReadOnly = GetIsPersonReadOnly();
            IsGlobalReadOnly = GetIsGlobalReadOnly();
            AllowPropertyToBeCleared = GetAllowPropertyToBeCleared();

            if (IsReadOnly)
            {
                Analytics.TrackEvent("Participant Detail in Read Only Mode");
            }

            SetupToolbarItems();
            LoadPrimaryRoleList();
            LoadSecondaryRoleList();
            LoadPropertyList();
        }

        #region Commands

        /// <summary>
        /// The response starts as "Close Without Saving", so a read-only page or an edit with no
        /// changes falls straight through to popping without saving; "Cancel" or any other answer
        /// matches no branch and leaves the page open.
        /// </summary>
        public async Task ExecuteCloseCommand()
        {
            string response = "Close Without Saving";
            if (!IsReadOnly)
            {
                if (HasChanges())
                {
                    string[] closeActionSheetArray = { "Save & Close", "Close Without Saving" };

                    // Only a participant opened without an existing person gets the extra "Save &
                    // Add New" option.
                    if (_isCreatingNewPerson)
                    {
                        closeActionSheetArray = new string[] { "Save & Close", "Save & Add New", "Close Without Saving" };
                    }

                    response = await DisplayActionSheet("Close", "Cancel", default, closeActionSheetArray);
                }
                else
                {
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade);
                }
            }

            try
            {
                if (response == "Save & Close")
                {
                    Analytics.TrackEvent("Participant Save & Close Tapped");
                    // A failed or rejected save leaves the page open, so the user can correct the
                    // input; a save with no changes returns true and still pops.
                    var wasSuccessful = await ExecuteSaveCommand();
                    if (wasSuccessful)
                    {
                        PopPageModel(IncidentFileParticipantModel);
                    }                  
                }
                else if (response == "Save & Add New")
                {
                    Analytics.TrackEvent("Participant Save & Add New Tapped");
                    var wasSuccessful = await ExecuteSaveCommand();
                    if (wasSuccessful)
                    {
                        // After a successful save the page stays open and is reset to a blank
                        // participant of the same person type.
                        CreateNewIncidentParticipant();
                    }
                   
                }
                else if (response == "Close Without Saving")
                {
                    Analytics.TrackEvent("Participant Close Without Saving Tapped");
                    // Restoring the baseline before popping means the shared model instance the
                    // parent may hold is not left with discarded edits; null tells the parent
                    // nothing was saved.
                    IncidentFileParticipantModel = _incidentFileParticipantModelOriginal;
                    PopPageModel(null);
                }
            }
            catch (Exception)
            {
                DismissLoading();
                ErrorToastNotification(MR.ErrorFailedToSave);
            }
        }

        /// <summary>
        /// Returns true when there was nothing to save or the save finished, and false when
        /// validation failed or the parent could not save, which is what lets the close path decide
        /// whether to pop.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand()
        {
            Analytics.TrackEvent("Participant Detail Save Tapped");

            // The primary role is checked before change detection, so an empty role blocks even a
            // save with no other edits.
            if (string.IsNullOrEmpty(IncidentFileParticipantModel.PrimaryRole.AutoCompleteObjectStringId))
            {
                WarningToastNotification("Primary Role is required");
                return false;
            }

            if (!HasChanges())
            {
                InfoToastNotification(MR.InfoNoChangesWereMade);
                return true;
            }

            // VerifyRequiredFields returns null when everything is present, otherwise the text for
            // the warning alert.
            var fieldsResponse = VerifyRequiredFields();
            if (fieldsResponse != null)
            {
                await AlertNotificationAsync(NotificationResources.WarningTitle, fieldsResponse);
                return false;
            }

            DisplayLoading(LR.Saving);

            // The incident file is saved first with force set so that it has an IncidentFileId; an
            // empty id after a reported success is still treated as a failure, because the
            // assignment row needs that id.
            var success = await Parent.ExecuteSaveCommand(displayFeedbackToast: false, force: true);
            if (!success || IncidentFileModel.IncidentFileId == Guid.Empty)
            {
                DismissLoading();
                return false;
            }

            // For example, LastName "Smith" and FirstName "Jane" give "Smith, Jane"; it is set
            // before the person and assignment writes so both carry it.
            IncidentFileParticipantModel.FullName = $"{IncidentFileParticipantModel.LastName}, {IncidentFileParticipantModel.FirstName}";

            // Note we need to save personnel, subject, and contact object in addition to IncidentFileParticipant
            // Not all information in a Personnel, Subject, or Contact object is exposed in the IncidentFileParticipant

            // Don't keep trying to update these objects
            if (!IsPersonReadOnly)
            {
                // The person record is written before the assignment so that a newly inserted
                // person's PersonId is on the model when RefreshDtoFromModel copies it into the
                // assignment.
                switch (IncidentFileParticipantModel.PersonType)
                {
                    case PersonType.Personnel:
                        await UpdateInsertPersonnel();
                        break;
                    case PersonType.Contact:
                        await UpdateInsertContact();
                        break;
                    case PersonType.Subject:
                        await UpdateInsertSubject();
                        break;
                }
            }

            // Rebuilding the model afterwards also resets the baseline, so HasChanges is false
            // once the save completes.
            await UpdateInsertParticipantAssignment();

            // Sync
            await Parent.Sync(true);

            // Refresh this page
            RefreshChanges();

            DismissLoading();
            return true;
        }

        /// <summary>
        /// Builds a Personnel record from the model, inserting when the model has no PersonId and
        /// updating otherwise. After an insert it copies back whatever PersonGuid the insert left
        /// on the object, so the assignment saved next refers to it.
        /// </summary>
        public async Task UpdateInsertPersonnel()
        {
            var personnel = new Personnel
            {
                PersonGuid = IncidentFileParticipantModel.PersonId,
                FirstName = IncidentFileParticipantModel.FirstName,
                MiddleName = IncidentFileParticipantModel.MiddleName,
                LastName = IncidentFileParticipantModel.LastName,
                FullName = IncidentFileParticipantModel.FullName,
                PersonId = IncidentFileParticipantModel.ParticipantId,
                PropertyGUID = IncidentFileParticipantModel.PropertyGUID,
                IsGlobal = IncidentFileParticipantModel.IsGlobal,
            };

            // DataSync
            var personnelTable = _personData.GetSyncTable<Personnel>();

            if (personnel.PersonGuid == Guid.Empty)
            {
                await personnelTable.InsertAsync(personnel);
                IncidentFileParticipantModel.PersonId = personnel.PersonGuid;
            }
            else
            {
                await personnelTable.UpdateAsync(personnel);
            }
        }

        /// <summary>
        /// Same insert-or-update rule as UpdateInsertPersonnel, writing to the Contact sync table.
        /// </summary>
        public async Task UpdateInsertContact()
        {
            var contact = new Contact
            {
                PersonGuid = IncidentFileParticipantModel.PersonId,
                FirstName = IncidentFileParticipantModel.FirstName,
                MiddleName = IncidentFileParticipantModel.MiddleName,
                LastName = IncidentFileParticipantModel.LastName,
                FullName = IncidentFileParticipantModel.FullName,
                PersonId = IncidentFileParticipantModel.ParticipantId,
                PropertyGUID = IncidentFileParticipantModel.PropertyGUID,
                IsGlobal = IncidentFileParticipantModel.IsGlobal,
            };

            // DataSync
            var contactTable = _personData.GetSyncTable<Contact>();

            if (contact.PersonGuid == Guid.Empty)
            {
                await contactTable.InsertAsync(contact);
                IncidentFileParticipantModel.PersonId = contact.PersonGuid;
            }
            else
            {
                await contactTable.UpdateAsync(contact);
            }
        }

        /// <summary>
        /// Same insert-or-update rule as UpdateInsertPersonnel, writing to the Subject sync table.
        /// </summary>
        public async Task UpdateInsertSubject()
        {
            var subject = new Subject
            {
                PersonGuid = IncidentFileParticipantModel.PersonId,
                FirstName = IncidentFileParticipantModel.FirstName,
                MiddleName = IncidentFileParticipantModel.MiddleName,
                LastName = IncidentFileParticipantModel.LastName,
                FullName = IncidentFileParticipantModel.FullName,
                PersonId = IncidentFileParticipantModel.ParticipantId,
                PropertyGUID = IncidentFileParticipantModel.PropertyGUID,
                IsGlobal = IncidentFileParticipantModel.IsGlobal,
            };

            // DataSync
            var subjectTable = _personData.GetSyncTable<Subject>();

            if (subject.PersonGuid == Guid.Empty)
            {
                await subjectTable.InsertAsync(subject);
                IncidentFileParticipantModel.PersonId = subject.PersonGuid;
            }
            else
            {
                await subjectTable.UpdateAsync(subject);
            }
        }

        /// <summary>
        /// Reloads the assignment by its ParticipantAssignmentGUID and rebuilds the model from it,
        /// so edits the save wrote are shown as the new baseline. The person flags are recomputed
        /// because a person created by the save now has a PersonId, which changes the permission
        /// check that applies.
        /// </summary>
        public void RefreshChanges()
        {
            _incidentFileParticipant = _personData.GetSyncTableIncidentFileParticipantById(_incidentFileParticipant.ParticipantAssignmentGUID);

            IncidentFileParticipantModel = _incidentFileModelFactory.CreateParticipant(_incidentFileParticipant, IncidentFileModel.DepartmentGUID);
            IsPersonReadOnly = GetIsPersonReadOnly();
            IsGlobalReadOnly = GetIsGlobalReadOnly();
        }

        /// <summary>
        /// Copies the current edits into the DTO first; an empty ParticipantAssignmentGUID means
        /// the row has never been stored, so it is inserted, otherwise updated.
        /// </summary>
        public async Task UpdateInsertParticipantAssignment()
        {
            RefreshDtoFromModel();

            // DataSync
            var participantTable = _personData.GetSyncTable<IncidentFileParticipant>();
            if (_incidentFileParticipant.ParticipantAssignmentGUID == Guid.Empty)
            {
                await participantTable.InsertAsync(_incidentFileParticipant);
            }
            else
            {
                await participantTable.UpdateAsync(_incidentFileParticipant);
            }
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Returns null when valid, otherwise a multi-line list. For example, with both names blank
        /// it gives "The following are required:" followed by "First Name" and "Last Name" lines.
        /// Nothing is checked when the person is read-only, because those fields cannot be edited
        /// then.
        /// </summary>
        public string VerifyRequiredFields()
        {
            var status = true;
            StringBuilder message = new StringBuilder();
            IUserPermissionData userPermissionData = UserPermissionDataFactory();

            message.AppendLine("The following are required:");

            if (!IsPersonReadOnly)
            {
                if (string.IsNullOrEmpty(IncidentFileParticipantModel.FirstName))
                {
                    message.AppendLine("First Name");
                    status = false;
                }

                if (string.IsNullOrEmpty(IncidentFileParticipantModel.LastName))
                {
                    message.AppendLine("Last Name");
                    status = false;
                }

                if (IncidentFileParticipantModel.PersonType == PersonType.Personnel)
                {                    
                    // A property still showing the default placeholder text counts as not chosen;
                    // a null Property compares as null and is not flagged.
                    if (IncidentFileParticipantModel.Property?.AutoCompleteObjectText == AutoCompleteObject.Default.AutoCompleteObjectText)
                    {
                        message.AppendLine("Property");
                        status = false;
                    }
                }
                // Subjects need a property only when the user lacks the department-wide
                // Create_SubjectRecords permission, which lets them create without one.
                if (IncidentFileParticipantModel.PersonType == PersonType.Subject)
                {
                    if (!userPermissionData.HasSpecificPermission("Create_SubjectRecords", default, ParticipantDepartmentGuid))
                    { 
                        if (IncidentFileParticipantModel.Property?.AutoCompleteObjectText == AutoCompleteObject.Default.AutoCompleteObjectText)                        
                        {
                            message.AppendLine("Property");
                            status = false;
                        }
                    }
                }
            }

            if (!status)
            {
                return message.ToString();
            }

            return null;
        }

        /// <summary>
        /// Contacts may always have their property cleared, Subjects only with department-wide
        /// Create_SubjectRecords, and Personnel never.
        /// </summary>
        private bool GetAllowPropertyToBeCleared()
        {
            if (IncidentFileParticipantModel.PersonType == PersonType.Contact)
            {
                return true;
            }

            if (IncidentFileParticipantModel.PersonType == PersonType.Subject)
            {
                IUserPermissionData userPermissionData = UserPermissionDataFactory();
                if (userPermissionData.HasSpecificPermission("Create_SubjectRecords", default, ParticipantDepartmentGuid))
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Starts read-only and only grants editing on a permission match. In offline mode the
        /// person always stays read-only.
        /// </summary>
        private bool GetIsPersonReadOnly()
        {
            var readOnly = true;

            // Offline manager return - we want to read only person for offline
            if (OfflineManager.IsOfflineMode) { return readOnly; }

            if (IncidentFileParticipantModel.PersonId == Guid.Empty)
            {
                if (IncidentFileParticipantModel.PersonType == PersonType.Subject)
                { 
                    IUserPermissionData userPermissionData = UserPermissionDataFactory();
                    // A new Subject is editable if any one of the department, property or
                    // property-group create permissions holds. For example, if
                    // Create_SubjectRecords is denied but CreateAtProperty_SubjectRecords is
                    // granted, the result is !false && !true && ... which gives false, so the
                    // person is editable.
                    readOnly = !userPermissionData.HasSpecificPermission("Create_SubjectRecords", default, ParticipantDepartmentGuid)
                        && !userPermissionData.HasSpecificPermission("CreateAtProperty_SubjectRecords", ParticipantPropertyGuid, ParticipantDepartmentGuid)
                        && !userPermissionData.HasSpecificPermission("CreateAtPropertyGroup_SubjectRecords", ParticipantPropertyGuid, ParticipantDepartmentGuid);
                } 
                else if (CheckIfUserCanCreate(ParticipantPropertyGuid, ParticipantDepartmentGuid, IncidentFileParticipantModel.PersonType))
                { readOnly = false; }
            }
            else
            {
                // An existing person's property can never be changed on this page, whatever the
                // edit permission says.
                IsPropertyReadOnly = true;

                IUserPermissionData userPermissionData = UserPermissionDataFactory();
                
                // If the participant property is a property group, and user has edit subject records at property group level, then allow edit
                if (ParticipantPropertyGuid.HasValue && userPermissionData.IsPropertyGroupGuid(ParticipantPropertyGuid.Value))
                {
                    // Property groups are checked against the group-level edit permission; plain
                    // properties go through CheckIfUserCanSave for the person type.
                    readOnly = !userPermissionData.HasSpecificPermission("Edit_SubjectRecords", ParticipantPropertyGuid.Value, default, ParticipantDepartmentGuid);
                }
                else
                { readOnly = !CheckIfUserCanSave(ParticipantPropertyGuid, ParticipantDepartmentGuid, IncidentFileParticipantModel.PersonType); }
            }

            return readOnly;
        }

        /// <summary>
        /// Must run after IsReadOnly and IsPersonReadOnly are set, since it reads both; the page,
        /// the person or the make-global permission can each lock the flag.
        /// </summary>
        private bool GetIsGlobalReadOnly()
        {
            bool readOnly = IsReadOnly
                            || IsPersonReadOnly
                            || !CheckIfUserCanMakeGlobal(ParticipantPropertyGuid, ParticipantDepartmentGuid, IncidentFileParticipantModel.PersonType);

            if (readOnly)
            {
                // This ensures the correct IsGlobal value will get applied when the model is converted back to a DTO
                IncidentFileParticipantModel.RestoreIsGlobalToDefault();
            }

            return readOnly;
        }

        /// <summary>
        /// Contacts are created without a property; other types start with the incident file's
        /// property.
        /// </summary>
        private void CreateNewIncidentParticipant()
        {
            if (_incidentFileParticipant.PersonType == PersonType.Contact)
            {
                _incidentFileParticipant = _personData.CreateNewIncidentFileParticipant(null, PersonType.Contact);
            }
            else
            {
                _incidentFileParticipant = _personData.CreateNewIncidentFileParticipant(IncidentFileModel.PropertyGUID, _incidentFileParticipant.PersonType);
            }

            IncidentFileParticipantModel = _incidentFileModelFactory.CreateParticipant(_incidentFileParticipant, IncidentFileModel.DepartmentGUID);
            // Reopens the property picker for Personnel and Contacts, which an existing person may
            // have locked. Subjects stay locked only when they have no selectable property.
            IsPropertyReadOnly = IncidentFileParticipantModel.PersonType == PersonType.Subject && PropertyList.Count <= 0;
            IsPersonReadOnly = GetIsPersonReadOnly();
            IsGlobalReadOnly = GetIsGlobalReadOnly();
        }

        /// <summary>
        /// Copies model edits into the stored DTO before it is written. A blank property or
        /// secondary role leaves the DTO's previous value in place instead of clearing it.
        /// </summary>
        private void RefreshDtoFromModel()
        {
            _incidentFileParticipant.FirstName = IncidentFileParticipantModel.FirstName;
            _incidentFileParticipant.MiddleName = IncidentFileParticipantModel.MiddleName;
            _incidentFileParticipant.LastName = IncidentFileParticipantModel.LastName;
            _incidentFileParticipant.FullName = IncidentFileParticipantModel.FullName;
            _incidentFileParticipant.IncidentFileGuid = IncidentFileModel.IncidentFileId;
            _incidentFileParticipant.PersonGuid = IncidentFileParticipantModel.PersonId;
            _incidentFileParticipant.PersonType = IncidentFileParticipantModel.PersonType;

            if (!string.IsNullOrWhiteSpace(IncidentFileParticipantModel.Property.AutoCompleteObjectStringId))
            {
                // Only a typed property selection carries an Id and Name to store; an untyped item
                // is skipped.
                if (IncidentFileParticipantModel.Property is AutoCompleteObject<Property> autoCompletedProperty)
                {
                    _incidentFileParticipant.PropertyGUID = autoCompletedProperty.Model.Id;
                    _incidentFileParticipant.Property = autoCompletedProperty.Model.Name;
                }
            }

            if (IncidentFileParticipantModel.PrimaryRole is AutoCompleteObject<Dropdown> primaryRole)
            {
                _incidentFileParticipant.ParticipantRoleGUID = primaryRole.Model.Id;
                _incidentFileParticipant.PrimaryRole = primaryRole.Model.Value;
            }

            // Only the secondary role's display text is stored on the DTO, not an id.
            if (!string.IsNullOrWhiteSpace(IncidentFileParticipantModel.SecondaryRole.AutoCompleteObjectStringId))
            {
                _incidentFileParticipant.SecondaryRole = IncidentFileParticipantModel.SecondaryRole.AutoCompleteObjectText;
            }

            _incidentFileParticipant.AssignedBy = IncidentFileParticipantModel.AssignedBy;
            _incidentFileParticipant.AssignedDate = IncidentFileParticipantModel.AssignedDate;
        }

        /// <summary>
        /// Depends on how the model type implements Equals between the current model and its clone.
        /// </summary>
        private bool HasChanges()
        {
            return !Equals(_incidentFileParticipantModel, _incidentFileParticipantModelOriginal);
        }

        #endregion

        #region Initialization Methods

        /// <summary>
        /// Close is always offered; Save is added only when the page is editable. Assigning a new
        /// list raises the change that the view binds to.
        /// </summary>
        private void SetupToolbarItems()
        {
            var toolbarItems = new List<ToolbarItem>();

            //Close - always show
            ToolbarItem closeToolBarItem = new ToolbarItem { Text = "Close", Command = CloseCommand };
            toolbarItems.Add(closeToolBarItem);

            if (!IsReadOnly)
            {
                ToolbarItem saveToolBarItem = new ToolbarItem { Text = "Save", Command = SaveCommand };
                toolbarItems.Add(saveToolBarItem);
            }

            ToolBarItemList = toolbarItems;
        }

        /// <summary>
        /// Subjects get the properties and property groups where they may create subject records;
        /// other types get the properties where they may create that person type. The merged list
        /// is de-duplicated with the items' own equality and sorted by display text before being
        /// appended to PropertyList, which is filled only once, from Init.
        /// </summary>
        private void LoadPropertyList()
        {
            IUserPermissionData userPermissionDataService = UserPermissionDataFactory();
            var propertyList = new List<AutoCompleteObject<Property>>();

            // Subject - Get permission at property and property group level
            if (IncidentFileParticipantModel.PersonType == PersonType.Subject)
            {
                propertyList
                    .AddRange(userPermissionDataService.GetPropertiesWithPermission("CreateAtProperty_SubjectRecords")
                        .Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, $"{x.Id}"))
                        .OrderBy(x => x.AutoCompleteObjectText));

                propertyList
                    .AddRange(userPermissionDataService.GetPropertyGroupsWithPermission("CreateAtPropertyGroup_SubjectRecords")
                        .Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, $"{x.Id}"))
                        .OrderBy(x => x.AutoCompleteObjectText));

                //If the person already exists OR no permissions then it is readonly
                IsPropertyReadOnly = IncidentFileParticipantModel.PersonId != Guid.Empty || (propertyList.Count <= 0);
            }
            // Contacts and Personnel
            else
            {
                propertyList
                    .AddRange(userPermissionDataService.GetPropertiesWithCreatePermission(IncidentFileParticipantModel.PersonType)
                        .Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, $"{x.Id}"))
                        .OrderBy(x => x.AutoCompleteObjectText));
            }      

            PropertyList.AddRange(
                propertyList
                    .Distinct()
                    .OrderBy(p => p.AutoCompleteObjectText),
                NotifyCollectionChangedAction.Add);
        }

        /// <summary>
        /// Primary roles are scoped to the incident file's property and department, sorted by text,
        /// and replace any earlier contents.
        /// </summary>
        private void LoadPrimaryRoleList()
        {
            PrimaryRoleList
                .ReplaceRange(
                            _dropdownData.GetByType("ParticipantRole", IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID)
                            .Select(x => new AutoCompleteObject<Dropdown>(x.Value, -1, x, $"{x.Id}"))
                            .OrderBy(x => x.AutoCompleteObjectText));
        }

        /// <summary>
        /// Same scoping and ordering as the primary list, using the secondary role dropdown type.
        /// </summary>
        private void LoadSecondaryRoleList()
        {
            SecondaryRoleList
                .ReplaceRange(
                            _dropdownData.GetByType("ParticipantSecondaryRole", IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID)
                            .Select(x => new AutoCompleteObject<Dropdown>(x.Value, -1, x, $"{x.Id}"))
                            .OrderBy(x => x.AutoCompleteObjectText));
        }

        #endregion

        #region Command Implementations

        /// <summary>
        /// An untyped item, such as a cleared selection, sets PropertyGUID to Guid.Empty, which
        /// ParticipantPropertyGuid then reports as null. The global flag is recomputed because the
        /// make-global permission check takes the property.
        /// </summary>
        private void ExecutePropertySelectedCommand(AutoCompleteObject item)
        {
            IncidentFileParticipantModel.Property = item;

            if (item is AutoCompleteObject<Property> typedItem)
            {
                IncidentFileParticipantModel.PropertyGUID = typedItem.Model.Id;
            }
            else
            {
                IncidentFileParticipantModel.PropertyGUID = Guid.Empty;
            }

            IsGlobalReadOnly = GetIsGlobalReadOnly();
        }

        /// <summary>
        /// Only updates the model; RefreshDtoFromModel copies it to the DTO when the page saves.
        /// </summary>
        private void ExecutePrimaryRoleSelectedCommand(AutoCompleteObject<Dropdown> role)
        {
            IncidentFileParticipantModel.PrimaryRole = role;
        }

        /// <summary>
        /// Only the selected item's text reaches the DTO, and only when its id string is not blank.
        /// </summary>
        private void ExecuteSecondaryRoleSelectedCommand(AutoCompleteObject<Dropdown> role)
        {
            IncidentFileParticipantModel.SecondaryRole = role;
        }
        #endregion

    }
}
