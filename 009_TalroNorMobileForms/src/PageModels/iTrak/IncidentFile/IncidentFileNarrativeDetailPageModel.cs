/*
 * Edits one narrative (a titled note) of an incident file. Init turns the passed sync-table DTO
 * into an editable model through the factory and keeps a clone of it to detect changes. It also
 * works out the read-only, delete and title-input states from permissions and global settings.
 * Save first saves the owning incident file so it has an id, then copies the model back into the
 * DTO, inserts or updates it in the sync table, and syncs through the tabbed page model reached as
 * Parent.Parent. Delete uses the same write path with IsInactive set, then removes the DTO from
 * the tabbed page's list. The page must be pushed from the list page, because Parent casts
 * PreviousPageModel to that type.
 */
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories.iTrak;
using TalroNor.Mobile.Forms.Models.iTrak;
using TalroNor.Mobile.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    public class IncidentFileNarrativeDetailPageModel : ITrakBasePageModel
    {
        readonly IDropdownData _dropdownData;
        readonly IIncidentFileData _incidentFileData;
        readonly IIncidentFileModelFactory _incidentFileModelFactory;
        readonly IGlobalSettingsData _globalSettingsData;

        /// <summary>
        /// Editable model bound to the page; Init, RefreshChanges and Close Without Saving replace
        /// it through the property setter, so the baseline clone is retaken each time.
        /// </summary>
        IncidentFileNarrativeModel _incidentFileNarrativeModel;
        /// <summary>
        /// Clone taken whenever the model is set; HasChanges compares against it and Close Without
        /// Saving puts it back.
        /// </summary>
        IncidentFileNarrativeModel _incidentFileNarrativeModelOriginal;

        private IList<ToolbarItem> _toolBarItemList = new List<ToolbarItem>();

        bool _userCanDelete;
        bool _isReadOnly;

        #region Properties

        /// <summary>
        /// Incident file of the tabbed page two levels up; its PropertyGUID and DepartmentGUID
        /// scope permissions and dropdowns, and its IncidentFileId is copied into the narrative on
        /// save.
        /// </summary>
        public IncidentFileModel IncidentFileModel 
        { 
            get => Parent.Parent.IncidentFileModel; 
        }

        /// <summary>
        /// Sync-table DTO behind the model: Init sets it, RefreshDtoFromModel refills it before
        /// each write, and RefreshChanges reloads it after a save.
        /// </summary>
        IncidentFileNarrative _incidentFileNarrative;

        bool _showNarrativeTitleDropDown;
        /// <summary>
        /// Init sets this when titles are on and free text is off; ShowDropDown overrides it later.
        /// </summary>
        public bool ShowNarrativeTitleDropDown
        {
            get => _showNarrativeTitleDropDown;
            set
            {
                if (_showNarrativeTitleDropDown != value)
                {
                    _showNarrativeTitleDropDown = value;
                    RaisePropertyChanged(nameof(ShowNarrativeTitleDropDown));
                }

            }
        }

        bool _showNarrativeTitleFreeForm;
        /// <summary>
        /// Init sets this when titles and free text are both on; with titles off, both title inputs
        /// stay hidden.
        /// </summary>
        public bool ShowNarrativeTitleFreeForm
        {
            get => _showNarrativeTitleFreeForm;
            set
            {
                if (_showNarrativeTitleFreeForm != value)
                {
                    _showNarrativeTitleFreeForm = value;
                    RaisePropertyChanged(nameof(ShowNarrativeTitleFreeForm));
                }

            }
        }

        bool _isSwitchVisible;
        /// <summary>
        /// Follows ShowNarrativeTitleFreeForm only at Init; later toggles through ShowDropDown do
        /// not change it.
        /// </summary>
        public bool IsSwitchVisible
        {
            get => _isSwitchVisible;
            set
            {
                if (_isSwitchVisible != value)
                {
                    _isSwitchVisible = value;
                    RaisePropertyChanged(nameof(IsSwitchVisible));
                }

            }
        }

        bool _showDropDown;
        /// <summary>
        /// OnShowDropDownChanged runs before the change is raised, so both title visibility flags
        /// are already updated when bindings see ShowDropDown.
        /// </summary>
        public bool ShowDropDown
        {
            get => _showDropDown;
            set
            {
                if (_showDropDown != value)
                {
                    _showDropDown = value;
                    OnShowDropDownChanged();
                    RaisePropertyChanged(nameof(ShowDropDown));
                }
            }
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged(nameof(IsReadOnly));
                }
            }
        }

        public bool UserCanDelete
        {
            get => _userCanDelete;
            set
            {
                if (_userCanDelete != value)
                {
                    _userCanDelete = value;
                    RaisePropertyChanged(nameof(UserCanDelete));
                }
            }
        }

        /// <summary>
        /// Equals on lists compares references, so the new list built by SetupToolbarItems always
        /// raises the change.
        /// </summary>
        public IList<ToolbarItem> ToolBarItemList
        {
            get
            {
                return _toolBarItemList;
            }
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
        /// Explicit cast, so this throws InvalidCastException if the page was pushed from any other
        /// page model.
        /// </summary>
        public IncidentFileNarrativeListPageModel Parent
        {
            get => (IncidentFileNarrativeListPageModel)PreviousPageModel;
        }

        public IncidentFileNarrativeModel IncidentFileNarrativeModel
        {
            get
            {
                return _incidentFileNarrativeModel;
            }
            // Every assignment, including the reload after a save, makes the new value the
            // baseline and so clears pending changes; assigning null leaves the baseline null.
            set
            {
				_incidentFileNarrativeModel = value;
                _incidentFileNarrativeModelOriginal = value?.Clone();
                RaisePropertyChanged(nameof(IncidentFileNarrativeModel));
            }
        }

        public ICommand SaveCommand
        {
            get; private set;
        }

        public ICommand DeleteCommand
        {
            get; private set;
        }

        public ICommand TitleSelectedCommand
        {
            get; private set;
        }

        #endregion

        #region Collections

        public Common.Mobile.Forms.Helpers.ObservableRangeCollection<Common.Mobile.Forms.Controls.AutoCompleteObject<Dropdown>> TitleSelectList
        {
            get; private set;
        } = new Common.Mobile.Forms.Helpers.ObservableRangeCollection<Common.Mobile.Forms.Controls.AutoCompleteObject<Dropdown>>();

        #endregion

        public IncidentFileNarrativeDetailPageModel(IIncidentFileData incidentFileData, 
            IIncidentFileModelFactory incidentFileModelFactory,
            IDropdownData dropdownData,
            IGlobalSettingsData globalSettingsData)
        {
            _incidentFileData = incidentFileData;
            _incidentFileModelFactory = incidentFileModelFactory;
            _dropdownData = dropdownData;
            _globalSettingsData = globalSettingsData;

            // CloseCommand is inherited from the base page model; all four commands are built
            // through GetTapCommand.
            CloseCommand = GetTapCommand(async () => await ExecuteCloseCommand());
            SaveCommand = GetTapCommand(async () => await ExecuteSaveCommand());
            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
            TitleSelectedCommand = GetTapCommand<Common.Mobile.Forms.Controls.AutoCompleteObject<Dropdown>> (ExecuteTitleSelectedCommand);
        }

        /// <summary>
        /// Reads Parent.Parent, so the list page must already be the previous page model when this
        /// runs.
        /// </summary>
        public void Init(IncidentFileNarrative incidentFileNarrative)
        {

            Analytics.TrackEvent("New Narrative");
            Analytics.TrackEvent("Narrative Opened");
            _incidentFileNarrative = incidentFileNarrative;
            IncidentFileNarrativeModel = _incidentFileModelFactory.CreateNarrative(incidentFileNarrative, IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID);
            // Must be set before UserCanDelete and the toolbar, which both depend on it.
            IsReadOnly = GetIsReadOnly();
            if (IsReadOnly)
            {
                Analytics.TrackEvent("Incident File Narrative in Read Only Mode");
            }

            // A narrative with an empty MultiNoteId has not been stored yet, so there is nothing
            // to delete.
            UserCanDelete = !IsReadOnly && incidentFileNarrative.MultiNoteId != Guid.Empty && GetUserCanDelete();

            var globalSettings = _globalSettingsData.GetGlobalSettings();

            // Example: titles on with free text on shows the free-form title and the switch;
            // titles on with free text off shows only the dropdown; titles off hides both inputs
            // and the switch.
            ShowNarrativeTitleFreeForm = globalSettings.IncidentFileNarrativeTitleOn && globalSettings.IncidentFileNarrativeTitleFreeTextOn;
            ShowNarrativeTitleDropDown = globalSettings.IncidentFileNarrativeTitleOn && !globalSettings.IncidentFileNarrativeTitleFreeTextOn;
            IsSwitchVisible = ShowNarrativeTitleFreeForm;

            SetupToolbarItems();

            LoadTitleSelectList();
        }

        #region Commands

        /// <summary>
        /// A read-only page, or one without changes, closes directly as Close Without Saving.
        /// Otherwise the action sheet's choice is used; its cancel button, labelled Close, matches
        /// no case, so the page stays open.
        /// </summary>
        public async Task ExecuteCloseCommand()
        {
            var action = "Close Without Saving";

            if (!IsReadOnly)
            {
                if (HasChanges())
                {
                    var buttonText = await DisplayActionSheet("Close", "Cancel", null, "Save & Close", "Close Without Saving");
                    action = buttonText;
                }
                else
                {
                    // After this toast the default action still closes the page.
                    InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoNoChangesWereMade);
                }
            }

            switch (action)
            {
                case "Save & Close":
                    Analytics.TrackEvent("Narrative Save & Close Tapped");  
                    // A refused or failed save leaves the page open so the user can correct it.
                    var isSaved = await ExecuteSaveCommand();
                    if (!isSaved)
                    {
                        break;
                    }
                    PopPageModel(IncidentFileNarrativeModel);
                    break;
                case "Close Without Saving":
                    Analytics.TrackEvent("Narrative Close Without Saving Tapped");
                    // Drops the edits by restoring the baseline, then pops with the original as
                    // the returned value.
                    IncidentFileNarrativeModel = _incidentFileNarrativeModelOriginal;
                    PopPageModel(_incidentFileNarrativeModelOriginal);
                    break;
            }
        }

        /// <summary>
        /// Soft delete: marks the narrative inactive and writes it through the same upsert and sync
        /// as a save, then removes the DTO from the tabbed page's list in memory.
        /// </summary>
        public async Task ExecuteDeleteCommand()
        {
            bool _isConfirmed;

            if (!UserCanDelete)
            {
                ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionsToSave);
                return;
            }

            // If the user declines, nothing changes and the page stays open.
            _isConfirmed = await ConfirmDelete();

            if (_isConfirmed)
            {
                Analytics.TrackEvent("Narrative Remove Tapped");  
                DisplayLoading(LabelResources.Deleting);

                // RefreshDtoFromModel copies IsInactive into the DTO, so the stored row becomes
                // inactive.
                IncidentFileNarrativeModel.IsInactive = true;

                await UpdateInsertIncidentFileNarrative();
                await Parent.Parent.Sync(true);

                _incidentFileNarrative.IsInactive = true;
                Parent.Parent.IncidentFileNarrativeList.Remove(_incidentFileNarrative);
                PopPageModel(IncidentFileNarrativeModel);
                DismissLoading();
            }
        }

        /// <summary>
        /// Returns true when saved or when there was nothing to save, and false on a permission,
        /// validation or incident-file-save failure; ExecuteCloseCommand uses this to decide
        /// whether to pop.
        /// </summary>
        public async Task<bool> ExecuteSaveCommand()
        {
            Analytics.TrackEvent("Incident File Narrative Save Tapped");  
            if (!GetUserCanSave())
            {
                ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionsToSave);
                return false;
            }

            // RetrySaveToServer can make this true even for an unchanged model, so the narrative
            // is written again.
            if (HasChanges())
            {
                var warningText = VerifyRequiredFields();
                if (warningText != null)
                {
                    await AlertNotificationAsync(Common.Mobile.Resources.NotificationResources.WarningTitle, warningText);
                    return false;
                }

                DisplayLoading(LabelResources.Saving);

                // Ensure changes are committed and the Incident File PK is available:
                var isIncidentFileSaved = await Parent.Parent.ExecuteSaveCommand(displayFeedbackToast: false, force: true, isTemporary: true);
                // An empty IncidentFileId means the narrative has no key to link to, so it is not
                // written.
                if (!isIncidentFileSaved || IncidentFileModel.IncidentFileId == Guid.Empty)
                {
                    DismissLoading();
                    return false;
                }

                // Update a Narrative
                IncidentFileNarrativeModel.IncidentFileId = IncidentFileModel.IncidentFileId;
                await UpdateInsertIncidentFileNarrative();
                await Parent.Parent.Sync(true);
                // Reloads the DTO and model from the sync table, which also resets the baseline so
                // HasChanges is false afterwards.
                RefreshChanges();


                DismissLoading();

                return true;
            }

            // Counts as success, so Save & Close still closes.
            InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoNoChangesWereMade);
            return true;
        }

        /// <summary>
        /// Once the user toggles, exactly one title input stays visible, overriding the
        /// settings-based values from Init.
        /// </summary>
        private void OnShowDropDownChanged()
        {
            ShowNarrativeTitleDropDown = ShowDropDown;
            ShowNarrativeTitleFreeForm = !ShowDropDown;
        }

        /// <summary>
        /// Only Title is saved (see RefreshDtoFromModel), so the chosen item's text is copied into
        /// it.
        /// </summary>
        private void ExecuteTitleSelectedCommand(Common.Mobile.Forms.Controls.AutoCompleteObject<Dropdown> titleSelection)
        {
            IncidentFileNarrativeModel.TitleSelect = titleSelection;
            IncidentFileNarrativeModel.Title = titleSelection.AutoCompleteObjectText;
        }

        #endregion

        #region Permissions

        /// <summary>
        /// A read-only parent wins. Write permission, which is also told whether the incident file
        /// is closed, makes the narrative editable. Otherwise it is read-only only if read
        /// permission holds, and false is returned when neither holds. DepartmentGUID must have a
        /// value, or .Value throws.
        /// </summary>
        private bool GetIsReadOnly()
        {
            if (Parent.Parent.IsReadOnly)
            {
                return true;
            }

            var haswritepermission = CheckIfUserCanSave(IncidentFileNarrativeModel.CreatedBy, IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID.Value, ITrakModuleType.IncidentFile, IncidentFileModel.ClosedDate.HasValue);

            if (haswritepermission)
            {
                return false;
            }

            var hasreadpermission = CheckIfUserCanRead(IncidentFileNarrativeModel.CreatedBy, IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID.Value, ITrakModuleType.IncidentFile);

            if (hasreadpermission)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Checked against the IncidentFile module for the property and department, not against the
        /// narrative's creator.
        /// </summary>
        private bool GetUserCanDelete()
        {
            bool canDelete = CheckIfUserCanDelete(IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID.Value, ITrakModuleType.IncidentFile);

            return canDelete;
        }

        /// <summary>
        /// Passes false as the closed flag, whereas GetIsReadOnly passes whether the incident file
        /// has a ClosedDate.
        /// </summary>
        private bool GetUserCanSave()
        {
            bool canSave = CheckIfUserCanSave(IncidentFileNarrativeModel.CreatedBy, 
                                              IncidentFileModel.PropertyGUID, 
                                              IncidentFileModel.DepartmentGUID.Value,
                                              ITrakModuleType.IncidentFile,
                                              false);
            return canSave;
        }

        #endregion
        
        /// <summary>
        /// Looks the DTO up again by MultiNoteId and rebuilds the model, so values stored by the
        /// sync table replace the edited ones.
        /// </summary>
        public void RefreshChanges()
        {
            _incidentFileNarrative = _incidentFileData.GetSyncTableIncidentFileNarrativeById(_incidentFileNarrative.MultiNoteId);
            IncidentFileNarrativeModel = _incidentFileModelFactory.CreateNarrative(_incidentFileNarrative, IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID);
        }

        #region Database Updates

        /// <summary>
        /// Inserts when MultiNoteId is empty and updates otherwise, then has the tabbed page reload
        /// its narrative list.
        /// </summary>
        public async Task UpdateInsertIncidentFileNarrative()
        {
            RefreshDtoFromModel();

            var synTable = _incidentFileData.GetSyncTable<IncidentFileNarrative>();

            if (_incidentFileNarrative.MultiNoteId == Guid.Empty)
            {
                await synTable.InsertAsync(_incidentFileNarrative);
            }
            else
            {
                await synTable.UpdateAsync(_incidentFileNarrative);
            }

            Parent.Parent.RefreshIncidentFileNarrativeList();
        }

        #endregion

        #region Checks

        /// <summary>
        /// Returns null when valid, otherwise a header line plus one line per missing field; for
        /// example, an empty narrative gives "The following are required:" followed by "Narrative".
        /// The title is not checked.
        /// </summary>
        public string VerifyRequiredFields()
        {
            bool isFormValid = true;
            StringBuilder requiredFieldSB = new StringBuilder();
            requiredFieldSB.AppendLine("The following are required:");

            if (string.IsNullOrEmpty(IncidentFileNarrativeModel.Narrative))
            {
                requiredFieldSB.AppendLine("Narrative");
                isFormValid = false;
            }

                    
            if (!isFormValid)
            {
                return requiredFieldSB.ToString();
            }

            return null;
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// Close is always present and Save only when editable; there is no Delete toolbar item.
        /// </summary>
        void SetupToolbarItems()
        {
            List<ToolbarItem> toolBarItemList = new List<ToolbarItem>();

            var closeDashboard = new ToolbarItem
            {
                Text = "Close",
                Command = CloseCommand
            };

            toolBarItemList.Add(closeDashboard);

            if (!IsReadOnly)
            {
                var save = new ToolbarItem
                {
                    Text = "Save",
                    Command = SaveCommand
                };

                toolBarItemList.Add(save);
            }
            
            ToolBarItemList = toolBarItemList;
        }

        #endregion

        #region Load Dropdowns

        /// <summary>
        /// Takes the NarrativeTitle dropdowns for the property and department, wraps each one with
        /// its Value as text and its Id as key, sorts them by text and replaces the collection in
        /// one step.
        /// </summary>
        private void LoadTitleSelectList()
        {
            TitleSelectList.ReplaceRange(_dropdownData.GetByType("NarrativeTitle", IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID)
                                                          .Select(x => new Common.Mobile.Forms.Controls.AutoCompleteObject<Dropdown>(x.Value, -1, x, x.Id.ToString()))
                                                          .OrderBy(x => x.AutoCompleteObjectText));
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Compares the current model with the clone taken when it was last set; RetrySaveToServer
        /// from the base page model can force true.
        /// </summary>
        private bool HasChanges()
        {
            return !Equals(_incidentFileNarrativeModel, _incidentFileNarrativeModelOriginal) || RetrySaveToServer();
        }

        /// <summary>
        /// Creates the DTO if none exists, then maps the model onto DTO names:
        /// IncidentFileNarrativeId to MultiNoteId, IncidentFileId to HostRecordId and Narrative to
        /// Note.
        /// </summary>
        private void RefreshDtoFromModel()
        {            
            if (_incidentFileNarrative == null)
            {
                _incidentFileNarrative = new IncidentFileNarrative();
            }

            _incidentFileNarrative.MultiNoteId = IncidentFileNarrativeModel.IncidentFileNarrativeId;
            _incidentFileNarrative.HostRecordId = IncidentFileNarrativeModel.IncidentFileId;
            _incidentFileNarrative.Title = IncidentFileNarrativeModel.Title;
            _incidentFileNarrative.Note = IncidentFileNarrativeModel.Narrative;
            _incidentFileNarrative.RecordDate = IncidentFileNarrativeModel.RecordDate;
            _incidentFileNarrative.DateCreated = IncidentFileNarrativeModel.DateCreated;
            _incidentFileNarrative.DateModified = IncidentFileNarrativeModel.DateModified;
            _incidentFileNarrative.CreatedBy = IncidentFileNarrativeModel.CreatedBy;
            _incidentFileNarrative.ModifiedBy = IncidentFileNarrativeModel.ModifiedBy;
            _incidentFileNarrative.IsInactive = IncidentFileNarrativeModel.IsInactive;
        }        

        #endregion
    }
}
