using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Resources;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.iTrak;
using TalroNor.Mobile.Resources;
using TELRETIA.Mobile.Core.Services.iTrak;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    /// <summary>
    /// Incident File Participant Filter Page Model
    /// </summary>
    /// <seealso cref="ITrakBasePageModel" />
    /// <seealso cref="IIncidentFileParticipantListPageModel" />
    public class IncidentFileParticipantFilterPageModel : ITrakBasePageModel, IIncidentFileParticipantListPageModel
    {
        private readonly IIncidentFileData _incidentFileData;
        private readonly IPersonData _personData;
        private IPerson _selectedPerson;
        private bool _isSearching;
        private string _fullNameSearchText;
        private List<IPerson> _filteredPeople;
        private PersonType _personType;
        private bool _hasCreatePersonPermission;
        private bool _hasViewPersonPermission;

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public IIncidentFileParticipantListPageModel Parent => (IIncidentFileParticipantListPageModel)PreviousPageModel;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is searching.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is searching; otherwise, <c>false</c>.
        /// </value>
        public bool IsSearching
        {
            get => _isSearching;
            set
            {
                _isSearching = value;
                RaisePropertyChanged();
            }
        }
            
        /// <summary>
        /// Gets or sets the full name search text.
        /// </summary>
        /// <value>
        /// The full name search text.
        /// </value>
        public string FullNameSearchText
        {
            get => _fullNameSearchText;
            set
            {
                if (_fullNameSearchText == value)
                    return;
                _fullNameSearchText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected person.
        /// </summary>
        /// <value>
        /// The selected person.
        /// </value>
        public IPerson SelectedPerson
        {
            get => _selectedPerson;
            set
            {
                // Only a non-null pick made while no earlier pick is still pending starts the
                // command, so a second tap during the open, or during the delay after it, is
                // dropped.
                if (_selectedPerson != value && _selectedPerson == null)
                {
                    _selectedPerson = value;
                    // The field is cleared only after the command finishes and a further delay has
                    // passed, which keeps it non-null and blocks repeat taps until then.
                    ExecuteSelectedCommand(_selectedPerson).ContinueWith((t) =>
                    {
                        // hard coded delay to ensure that we don't call the command twice
                        Task.Delay(TapCommand.HardCodedDelay).ContinueWith((x) =>
                        {
                            _selectedPerson = null;
                            RunOnUiThread(() => RaisePropertyChanged(nameof(SelectedPerson)));
                        });
                    });
                }
                // Raised even when the pick is ignored, so the bound list is told the current
                // value rather than keeping the item shown as selected.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the filtered people.
        /// </summary>
        /// <value>
        /// The filtered people.
        /// </value>
        public List<IPerson> FilteredPeople
        {
            get => _filteredPeople;
            set
            {
                if (_filteredPeople == value)
                    return;
                _filteredPeople = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets the incident file model.
        /// </summary>
        /// <value>
        /// The incident file model.
        /// </value>
        public IncidentFileModel IncidentFileModel => Parent.IncidentFileModel;

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly => Parent.IsReadOnly;

        /// <summary>
        /// Gets or sets a value indicating whether [instance has create person permission].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [instance has create person permission]; otherwise, <c>false</c>.
        /// </value>
        public bool HasCreatePersonPermission
        {
            get => _hasCreatePersonPermission;
            set
            {
                if (_hasCreatePersonPermission != value)
                {
                    _hasCreatePersonPermission = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [instance has view person permission].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [instance has view person permission]; otherwise, <c>false</c>.
        /// </value>
        public bool HasViewPersonPermission
        {
            get => _hasViewPersonPermission;
            set
            {
                if (_hasViewPersonPermission != value)
                {
                    _hasViewPersonPermission = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the clear command.
        /// </summary>
        /// <value>
        /// The clear command.
        /// </value>
        public ICommand ClearCommand { get; }

        /// <summary>
        /// Gets the search button command.
        /// </summary>
        /// <value>The command.</value>
        public ICommand SearchCommand { get; }

        /// <summary>
        /// Gets the add new person command.
        /// </summary>
        /// <value>
        /// The add new person command.
        /// </value>
        public ICommand AddNewPersonCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IncidentFileParticipantFilterPageModel" /> class.
        /// </summary>
        /// <param name="incidentFileData">The incident file data.</param>
        /// <param name="personData">The person data.</param>
        public IncidentFileParticipantFilterPageModel(IIncidentFileData incidentFileData, IPersonData personData)
        {
            _incidentFileData = incidentFileData;
            _personData = personData;

            ClearCommand = GetTapCommand(ExecuteClearCommand);
            SearchCommand = GetTapCommand(async () => await ExecuteSearchCommandAsync());
            AddNewPersonCommand = GetTapCommand(ExecuteAddNewPersonCommand);
        }

        /// <summary>
        /// Initializes the specified person type.
        /// </summary>
        /// <param name="personType">Type of the person.</param>
        public void Init(PersonType personType)
        {
            _personType = personType;
            HasCreatePersonPermission = GetHasCreatePersonPermission();
            // Viewing people is denied in offline mode; DepartmentGUID must hold a value here or
            // reading .Value throws.
            HasViewPersonPermission = !OfflineManager.IsOfflineMode && CheckIfUserCanRead(IncidentFileModel.PropertyGUID,
                                          IncidentFileModel.DepartmentGUID.Value, _personType);
        }

        /// <summary>
        /// Returns false offline; otherwise contacts and personnel use the generic create check,
        /// while subjects pass if any one of the three subject create permissions exists for the
        /// department.
        /// </summary>
        private bool GetHasCreatePersonPermission()
        {
            if (OfflineManager.IsOfflineMode) 
                return false;

            var propertyGuid = IncidentFileModel.PropertyGUID;
            var departmentGuid = IncidentFileModel.DepartmentGUID.Value;

            //this is used when backing out of this page, for example when adding a new contact. Normally we wouldn't 
            //want to reevaluate the permission and change the buttons on the page, but the contact being pushed potentially
            //changes what permissions should be shown (i.e. if unit isn't set already). We reevaluate to make sure the right
            //personnel and contacts are being listed when backing out of the contact detail page.
            if (_personType != PersonType.Subject)
                return CheckIfUserCanCreate(propertyGuid, departmentGuid, _personType);

            // here we could check the anonymous contact personnel type, but that would be redundant as the first check handles
            // assigning checking the permission for either contact type. Anonymous personnel doesn't have a create permission
            var userPermissionData = UserPermissionDataFactory();
            
            // Null is passed for the property argument, so these subject checks depend only on the
            // department.
            return userPermissionData.HasSpecificPermission("Create_SubjectRecords", null, departmentGuid) ||
                   userPermissionData.HasSpecificPermission("CreateAtProperty_SubjectRecords", null, departmentGuid) ||
                   userPermissionData.HasSpecificPermission("CreateAtPropertyGroup_SubjectRecords", null, departmentGuid);
        }

        /// <summary>
        /// Any result handed back to this page closes it as well, returning the user to the page
        /// that opened it.
        /// </summary>
        public override void ReverseInit(object value)
        {
            PopPageModel();
        }

        /// <summary>
        /// Syncs this instance.
        /// </summary>
        /// <param name="displayFeedbackToast">if set to <c>true</c> [display feedback toast].</param>
        /// <returns></returns>
        public Task Sync(bool displayFeedbackToast = true)
        {
            return Parent.Sync(displayFeedbackToast);
        }

        /// <summary>
        /// Executes the save command.
        /// </summary>
        /// <param name="displayFeedbackToast">if set to <c>true</c> [display feedback toast].</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        /// <returns></returns>
        public async Task<bool> ExecuteSaveCommand(bool displayFeedbackToast = true, bool force = false)
        {
            return await Parent.ExecuteSaveCommand(displayFeedbackToast, force);
        }

        private void ExecuteClearCommand()
        {
            FullNameSearchText = string.Empty;
            IsSearching = false;
        }

        /// <summary>
        /// Text must be at least three characters that are not all whitespace; for example "ab" or
        /// "   " only shows a warning. In offline mode IsSearching is still set but no search runs
        /// and the results stay unchanged.
        /// </summary>
        private async Task ExecuteSearchCommandAsync()
        {
            //first confirm that search text was entered
            if (String.IsNullOrWhiteSpace(FullNameSearchText) || FullNameSearchText.Length < 3)
            {
                WarningToastNotification(NotificationResources.WarningSearchTextMustHaveAtLeastThreeCharacters);
                return;
            }
            IsSearching = true;
            
            if (!OfflineManager.IsOfflineMode)
            {
                await DisplayLoadingAsync(LabelResources.Loading);
                try
                {
                    List<Person> people = await _incidentFileData.SearchParticipantsAsync(_personType, FullNameSearchText);
                    // The search returns concrete Person objects, which are cast so the list can bind
                    // as IPerson.
                    FilteredPeople = people.Cast<IPerson>().ToList();
                }
                finally
                {
                    // The loading indicator is dismissed whether or not the search throws.
                    DismissLoading();
                }
            }
        }

        private void ExecuteAddNewPersonCommand()
        {
            // Adding a new participant to the list
            var newParticipant = _personData.CreateNewIncidentFileParticipant(IncidentFileModel.PropertyGUID, _personType);
            
            PushPageModel<IncidentFileParticipantDetailPageModel>(newParticipant);
        }

        private async Task ExecuteSelectedCommand(IPerson model)
        {
            if (model == null)
                return;
            // The person GUIDs already assigned to this file are read from the local sync table,
            // so a person already on the file is warned about instead of being added twice.
            var participantPersonIdList = _personData.GetSyncTable<IncidentFileParticipant>()
                .Where(p => p.IncidentFileGuid == IncidentFileModel.IncidentFileId).Select(x => x.PersonGuid).ToList();
            // Adding a new participant to the list
            if (!participantPersonIdList.Contains(model.PersonGuid))
            {
                // Pull down the person if it isn't in cache 
                if (model.PersonType == PersonType.Personnel)
                    await _personData.PullPersonnel(model.PersonGuid);
                else if (model.PersonType == PersonType.Contact)
                    await _personData.PullContact(model.PersonGuid);
                else if (model.PersonType == PersonType.Subject)
                    await _personData.PullSubject(model.PersonGuid);
                var newParticipant = _personData.CreateNewIncidentFileParticipant(model);

                PushPageModel<IncidentFileParticipantDetailPageModel>(newParticipant);
            }
            else
            {
                // The warning is shown with 3 passed as its second argument.
                WarningToastNotification("Selected Person is already an Assigned Participant", 3);
            }
        }
    }
}
