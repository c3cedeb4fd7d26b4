/*
 * Lists an incident file's participants and lets the user open, remove or add one, reading the
 * file's data through Parent, which is the previous page model cast to
 * IncidentFileTabbedPageModel. Adding shows an action sheet of the participant types the user may
 * read, then pushes the filter page with the chosen PersonType. Tapping a row sets
 * SelectedParticipant, which runs ExecuteSelectedCommand to view or remove it. Removal marks the
 * row inactive in the sync table, refreshes the parent and syncs; Sync and save are passed on to
 * the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Resources;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.iTrak;
using TalroNor.Mobile.Resources;
using TELRETIA.Mobile.Core.Services.iTrak;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    /// <summary>
    /// Incident File Participant List Page Model
    /// </summary>
    /// <seealso cref="ITrakBasePageModel" />
    /// <seealso cref="IIncidentFileParticipantListPageModel" />
    public class IncidentFileParticipantListPageModel : ITrakBasePageModel, IIncidentFileParticipantListPageModel
    {
        private readonly IIncidentFileData _incidentFileData;
        private IncidentFileParticipant _selectedParticipant;
        private bool _hasAddParticipantPermission;
        /// <summary>
        /// Filled by Init with "Contact", "Personnel" and "Subject" in that order, keeping only the
        /// types the user can read; ExecuteAddCommand shows these as buttons and maps the chosen
        /// label back through its switch, so the strings must match its cases.
        /// </summary>
        private List<string> _participantTypeList;

        /// <summary>
        /// Gets or sets the selected participant.
        /// </summary>
        /// <value>
        /// The selected participant.
        /// </value>
        public IncidentFileParticipant SelectedParticipant
        {
            get => _selectedParticipant;
            set
            {
                // A new value is taken only while the backing field is null, so a second tap while
                // the first command and its delay are running is ignored; the field is cleared
                // once ExecuteSelectedCommand finishes plus TapCommand.HardCodedDelay.
                if (_selectedParticipant == null)
                {
                    _selectedParticipant = value;
                    ExecuteSelectedCommand(_selectedParticipant).ContinueWith((t) =>
                    {
                        // hard coded delay to ensure that we don't call the command twice
                        Task.Delay(TapCommand.HardCodedDelay).ContinueWith((x) =>
                        {
                            _selectedParticipant = null;
                            RunOnUiThread(() => RaisePropertyChanged(nameof(SelectedParticipant)));
                        });
                    });
                }
                // Raised even when the value was rejected, so a bound list re-reads the current
                // field and drops a selection made during the busy window.
                RaisePropertyChanged();
            }
        }

        public IncidentFileTabbedPageModel Parent => (IncidentFileTabbedPageModel)PreviousPageModel;

        public IncidentFileModel IncidentFileModel => Parent.IncidentFileModel;

        public bool IsReadOnly => Parent.IsReadOnly;

        public bool HasAddParticipantPermission
        {
            get => _hasAddParticipantPermission;
            set
            {
                if (_hasAddParticipantPermission != value)
                {
                    _hasAddParticipantPermission = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the add command.
        /// </summary>
        /// <value>
        /// The add command.
        /// </value>
        public ICommand AddCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IncidentFileParticipantListPageModel" /> class.
        /// </summary>
        /// <param name="incidentFileData">The incident file data.</param>
        public IncidentFileParticipantListPageModel(IIncidentFileData incidentFileData)
        {
            _incidentFileData = incidentFileData;

            AddCommand = GetTapCommand(async () => await ExecuteAddCommand());
        }

        public void Init()
        {
            _participantTypeList = GetAllowedParticipantList();
            // Add is offered only online, when not read only, and when at least one type is
            // readable; a user who can read only Personnel gets a one-item list and the button
            // still shows.
            HasAddParticipantPermission = !OfflineManager.IsOfflineMode && !IsReadOnly && _participantTypeList.Count > 0;
            Parent.RefreshParticipants();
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
            // This page always passes true as the third argument to the parent's save.
            return await Parent.ExecuteSaveCommand(displayFeedbackToast, force, true);
        }
        /// <summary>
        /// Executes the add command.
        /// </summary>
        public async Task ExecuteAddCommand()
        {
            // The loading indicator stays up while the action sheet is open and is dismissed after
            // the push, whatever the answer.
            DisplayLoading("Loading...");
            string answer = await DisplayActionSheet("Select a participant type", "Cancel", null,
                _participantTypeList.ToArray());
            // An answer matching none of the cases leaves this at Contact.
            PersonType selectedType = PersonType.Contact;
            switch (answer)
            {
                case "Contact":
                    selectedType = PersonType.Contact;
                    break;
                case "Personnel":
                    selectedType = PersonType.Personnel;
                    break;
                case "Subject":
                    selectedType = PersonType.Subject;
                    break;
            }
            // An answer other than "Cancel" or null opens the filter page, and with the
            // fallback above that page opens for contacts.
            if (answer != null && answer != "Cancel")
            {
                PushPageModel<IncidentFileParticipantFilterPageModel>(selectedType);
            }
            DismissLoading();
        }

        /// <summary>
        /// Executes the selected command.
        /// </summary>
        /// <param name="model">The model.</param>
        public async Task ExecuteSelectedCommand(IncidentFileParticipant model)
        {
            if (model == null)
                return;

            List<string> buttons = new List<string> { "View" };

            // With this default, in offline or read-only mode a tap opens the detail page with no
            // prompt; a "Cancel" or null answer from the sheet matches neither branch below and
            // does nothing.
            string answer = "View";

            // can't remove assignments in offline mode or read only mode
            if (!OfflineManager.IsOfflineMode && !IsReadOnly)
                buttons.Add("Remove");

            // if there's only 1 option then we skip showing a list of actions
            if (buttons.Count > 1)
                answer = await DisplayActionSheet("Select an action", "Cancel", null, buttons.ToArray());

            if (answer == "View")
            {
                PushPageModel<IncidentFileParticipantDetailPageModel>(model);
            }
            else if (answer == "Remove")
            {
                if (await ConfirmDelete())
                {
                    Analytics.TrackEvent("Participant Remove Tapped");
                    DisplayLoading(LabelResources.Deleting);
                    try
                    {
                    // The row is found by ParticipantAssignmentGUID in the model's own list rather
                    // than by the tapped instance; if none matches, the null result makes setting
                    // IsInactive in RemoveIncidentFileParticipant throw, which the catch turns
                    // into the error sheet.
                    var removeParticipant = IncidentFileModel.Participants.FirstOrDefault(x =>
                        x.ParticipantAssignmentGUID == model.ParticipantAssignmentGUID);
                    IncidentFileModel.Participants?.Remove(removeParticipant);
                    await RemoveIncidentFileParticipant(removeParticipant);
                    // Sync runs with no feedback toast because the success toast follows.
                    await Sync(false);
                    SuccessToastNotification(NotificationResources.SuccessDeletedSuccessfully);
                    DismissLoading();
                    }
                    catch (Exception)
                    {
                        // Any exception from the lookup, the update or the sync lands here; the
                        // indicator is dismissed and a one-button action sheet shows the error.
                        DismissLoading();
                        await DisplayActionSheet("Unable to remove the participant.", "OK", null);
                    }
                }
            }
        }


        /// <summary>
        /// Removal is a soft delete: the row stays in the sync table with IsInactive set,
        /// UpdateAsync writes it, and the parent then refreshes its participant list.
        /// </summary>
        public async Task RemoveIncidentFileParticipant(IncidentFileParticipant incidentFileParticipant)
        {
            IDataSyncTable<IncidentFileParticipant> t = _incidentFileData.GetSyncTable<IncidentFileParticipant>();
            incidentFileParticipant.IsInactive = true;
            await t.UpdateAsync(incidentFileParticipant);
            Parent.RefreshParticipants();
        }

        /// <summary>
        /// Each type is checked with CheckIfUserCanRead for the file's property and department;
        /// DepartmentGUID.Value needs a department to be set. For example, read access to Contact
        /// and Subject only yields ["Contact", "Subject"].
        /// </summary>
        private List<string> GetAllowedParticipantList()
        {
            var participantList = new List<string>();
            if (CheckIfUserCanRead(IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID.Value,
                PersonType.Contact))
                participantList.Add("Contact");
            if(CheckIfUserCanRead(IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID.Value,
                PersonType.Personnel))
                participantList.Add("Personnel");
            if (CheckIfUserCanRead(IncidentFileModel.PropertyGUID, IncidentFileModel.DepartmentGUID.Value,
                PersonType.Subject))
                participantList.Add("Subject");
            return participantList;
        }
    }
}
