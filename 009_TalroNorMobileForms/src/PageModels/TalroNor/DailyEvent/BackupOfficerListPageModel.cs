/*
 * Lists a daily event's backup officers and opens the detail editor as a modal for a new or a
 * tapped entry. Init must run first, because it loads the users available for the event's group.
 * The add command and row selection both hand those users to the editor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    public class BackupOfficerListPageModel : TalroNorBasePageModel
    {
        readonly IDailyEventData _dailyEventData;
        public List<User> AvailableBackupOfficers { get; set; }

        BackupOfficerModel _selectedBackupOfficer;
        /// <summary>
        /// The setter works as a tap handler: it opens the editor, then clears the field so the
        /// same row can be tapped again. The change is raised after the reset, so the view sees
        /// null.
        /// </summary>
        public BackupOfficerModel SelectedBackupOfficer
        {
            get => _selectedBackupOfficer;
            set
            {
                _selectedBackupOfficer = value;
                ExecuteSelectedBackupOfficerCommand(_selectedBackupOfficer);
                _selectedBackupOfficer = null;
                RaisePropertyChanged(nameof(SelectedBackupOfficer));
            }
        }

        /// <summary>
        /// PreviousPageModel must be a DailyEventTabbedPageModel, otherwise this cast throws.
        /// </summary>
        public DailyEventTabbedPageModel Parent => (DailyEventTabbedPageModel) PreviousPageModel;

        public ICommand AddBackupOfficerCommand { get; private set; }

        public BackupOfficerListPageModel(IDailyEventData dailyEventData)
        {
            _dailyEventData = dailyEventData;
            AddBackupOfficerCommand = GetTapCommand(ExecuteAddBackupOfficerCommand);
        }

        public void Init()
        {
            // Fetched once per Init, keyed by the tabbed page's group id.
            AvailableBackupOfficers = _dailyEventData.GetAvailableBackupOfficers(Parent.DailyEventGroupId);
        }

        public void ExecuteAddBackupOfficerCommand()
        {
            DisplayLoading("Loading...");

            // A new entry opens only when someone is available; otherwise only a warning shows.
            if (AvailableBackupOfficers.Count > 0)
            {
                // Id -1 with the event's own start and end as default dates; OfficerId is not set
                // here, so the editor treats the entry as having no officer chosen.
                var model = new BackupOfficerModel
                {
                    Id = -1,
                    StartDate = Parent.DailyEventModel.StartDateTime,
                    EndDate = Parent.DailyEventModel.EndDateTime,
                    AvailableBackupOfficers = AvailableBackupOfficers
                };
                this.PushModalPageModel<BackupOfficerDetailPageModel>(model);
            }
            else
            {
                WarningToastNotification("No Backup Officers");
            }

            // Reached on both branches, so the loading indicator always closes.
            DismissLoading();
        }

        public void ExecuteSelectedBackupOfficerCommand(BackupOfficerModel model)
        {
            // Taps are ignored on read-only events and for a null selection.
            if (!Parent.IsReadOnly && model != null)
            {
                // The name is rebuilt from the current available users by OfficerId; if that
                // officer is no longer among them, FirstOrDefault yields null.
                model.FullName = AvailableBackupOfficers.Where(p => p.Id == model.OfficerId).Select(p => p.Person.LastName + ", " + p.Person.FirstName).FirstOrDefault();
                model.AvailableBackupOfficers = AvailableBackupOfficers;
                this.PushModalPageModel<BackupOfficerDetailPageModel>(model);
            }
        }
    }
}
