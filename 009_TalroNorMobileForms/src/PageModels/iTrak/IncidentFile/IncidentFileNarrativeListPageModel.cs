/*
 * Lists the narratives of the incident file held by the preceding tabbed page model, and opens the
 * detail page model for a tapped or newly created narrative. Init works out whether adding is
 * allowed and has the tabbed page reload its list. ReverseInit runs when the detail page pops back
 * and has the tabbed page refresh its changes. The selection is cleared after each tap so the same
 * row can be tapped again.
 */
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories.iTrak;
using TalroNor.Mobile.Forms.Models.iTrak;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using iTrak.Mobile.DTO.IncidentFile;
using TalroNor.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Helpers;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    public class IncidentFileNarrativeListPageModel : ITrakBasePageModel
    {
        readonly IIncidentFileData _incidentFileData;

        bool _hasCreatePermission;

        #region Properties

        IncidentFileNarrative _selectedIncidentFileNarrative;
                /// <summary>
                /// A tap is taken only while nothing is selected, which blocks a second tap while
                /// the detail page is opening; after the push and the tap delay, the selection is
                /// reset to null.
                /// </summary>
                public IncidentFileNarrative SelectedIncidentFileNarrative
        {
            get
            {
                return _selectedIncidentFileNarrative;
            }
            set
            {
                if (_selectedIncidentFileNarrative == null)
                {
                    _selectedIncidentFileNarrative = value;
                    // ContinueWith runs the reset on a thread-pool thread. The property change for
                    // the reset is raised on the UI thread.
                    ExecuteSelectedCommand(_selectedIncidentFileNarrative).ContinueWith(async t =>
                    {
                        await Task.Delay(Common.Mobile.Forms.Base.TapCommand.HardCodedDelay);
                        _selectedIncidentFileNarrative = null;
                        RunOnUiThread(() => RaisePropertyChanged(nameof(SelectedIncidentFileNarrative)));
                    });
                }

                // Raised on every set, including ignored ones, so the view re-reads the current
                // selection.
                RaisePropertyChanged(nameof(SelectedIncidentFileNarrative));
            }
        }

        /// <summary>
        /// This page must be pushed from the tabbed page, or the cast throws.
        /// </summary>
        public IncidentFileTabbedPageModel Parent
        {
            get => (IncidentFileTabbedPageModel)PreviousPageModel;
        }

        public bool HasCreatePermission
        {
            get => _hasCreatePermission;
            set
            {
                if (_hasCreatePermission != value)
                {
                    _hasCreatePermission = value;
                    RaisePropertyChanged(nameof(HasCreatePermission));
                }
            }
        }

        public ICommand AddCommand
        {
            get; private set;
        }

        #endregion

        public IncidentFileNarrativeListPageModel(IIncidentFileData incidentFileData)
        {
            _incidentFileData = incidentFileData ?? throw new ArgumentNullException(nameof(incidentFileData));

            AddCommand = GetTapCommandAsync(ExecuteAddIncidentFileNarrativeCommand);
        }

        public void Init()
        {
            // Save is checked against the narrative (note) module, while create is checked against
            // IncidentFile. Both checks and a writable parent are required to add.
            var userCanSave = CheckIfUserCanSave(Parent.IncidentFileModel.CreatedBy, Parent.IncidentFileModel.PropertyGUID, Parent.IncidentFileModel.DepartmentGUID.Value, ITrakModuleType.IncidentFileNarrative, false);
            var userCanCreate = CheckIfUserCanCreate(Parent.IncidentFileModel.PropertyGUID, Parent.IncidentFileModel.DepartmentGUID.Value, ITrakModuleType.IncidentFile);

            HasCreatePermission = !Parent.IsReadOnly && userCanSave && userCanCreate;

            // Reloads the tabbed page's narrative list each time this page is initialised.
            Parent.RefreshIncidentFileNarrativeList();
        }
                /// <summary>
                /// Ignores the returned value and has the tabbed page refresh, whether the detail
                /// page saved, deleted or closed without saving.
                /// </summary>
                public override void ReverseInit(object value)
        {
            Parent.RefreshChanges();
        }

        #region Commands

        /// <summary>
        /// The setter passes on whatever value it receives, so null is skipped here.
        /// </summary>
        public async Task ExecuteSelectedCommand(IncidentFileNarrative selectedIncidentFileNarrative)
        {
            if (selectedIncidentFileNarrative != null)
            {
                await this.PushPageModelAsync<PageModels.iTrak.IncidentFile.IncidentFileNarrativeDetailPageModel>(selectedIncidentFileNarrative);
            }
        }

        /// <summary>
        /// Creates a new narrative DTO for the incident file and opens it; the detail page inserts
        /// it on first save while its MultiNoteId is empty.
        /// </summary>
        private async Task ExecuteAddIncidentFileNarrativeCommand()
        {
            Analytics.TrackEvent("Incident File Narrative Add Tapped");
            DisplayLoading("Loading...");

            var incidentFileNarrative = _incidentFileData.NewIncidentFileNarrative(Parent.IncidentFileModel.IncidentFileId);

            await this.PushPageModelAsync<PageModels.iTrak.IncidentFile.IncidentFileNarrativeDetailPageModel>(incidentFileNarrative);

            // The loading indicator stays up until the push has completed.
            DismissLoading();
        }

        #endregion
    }
}
