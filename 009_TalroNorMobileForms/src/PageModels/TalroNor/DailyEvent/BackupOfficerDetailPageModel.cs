/*
 * Backs a modal editor for one backup officer entry of a daily event. Init copies the entry's
 * dates into the page's own properties. When no officer is chosen yet, Init also builds a sorted
 * pick list from the users the list page passed along, and typing in the search box re-filters
 * that list. Save writes the dates back and adds the entry to the event's backup officer list,
 * reached through Parent.Parent. Delete removes the entry after confirmation, and both save and
 * delete close the modal with the entry, while cancel closes it with null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Dto;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Resources;
using Xamarin.Forms.Internals;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    public class BackupOfficerDetailPageModel : TalroNorBasePageModel
    {
        BackupOfficerModel _currentBackupOfficer;
        /// <summary>
        /// Full pick list, sorted by name; searching never changes it.
        /// </summary>
        List<BackupOfficerModel> _availableBackupOfficers;
        /// <summary>
        /// The copy the view shows, rebuilt from the full list on each search.
        /// </summary>
        List<BackupOfficerModel> _filteredBackupOfficers;
        int _groupId;
        bool _isNewOfficerVisible;
        /// <summary>
        /// Edited apart from CurrentBackupOfficer and copied onto it only in save, so cancelling
        /// leaves the entry's dates as they were.
        /// </summary>
        DateTime _startDateTime;
        DateTime _endDateTime;
        string _fullNameSearchText;

        public BackupOfficerModel CurrentBackupOfficer
        {
            get => _currentBackupOfficer;
            set
            {
                if (_currentBackupOfficer != value)
                {
                    _currentBackupOfficer = value;
                    RaisePropertyChanged(nameof(CurrentBackupOfficer));
                }
            }
        }

        public List<BackupOfficerModel> AvailableBackupOfficers
        {
            get => _availableBackupOfficers;
            set
            {
                if (_availableBackupOfficers != value)
                {
                    _availableBackupOfficers = value;
                    RaisePropertyChanged(nameof(AvailableBackupOfficers));
                }
            }
        }

        public List<BackupOfficerModel> FilteredBackupOfficers
        {
            get => _filteredBackupOfficers;
            set
            {
                if (_filteredBackupOfficers != value)
                {
                    _filteredBackupOfficers = value;
                    RaisePropertyChanged(nameof(FilteredBackupOfficers));
                }
            }
        }

        public int GroupId
        {
            get => _groupId;
            set
            {
                if (_groupId != value)
                {
                    _groupId = value;
                    RaisePropertyChanged(nameof(GroupId));
                }
            }
        }

        public bool IsNewOfficerVisible
        {
            get => _isNewOfficerVisible;
            set
            {
                if (_isNewOfficerVisible != value)
                {
                    _isNewOfficerVisible = value;
                    RaisePropertyChanged(nameof(IsNewOfficerVisible));
                }
            }
        }

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set
            {
                if (_startDateTime != value)
                {
                    _startDateTime = value;
                    RaisePropertyChanged(nameof(StartDateTime));
                }
            }
        }

        public DateTime EndDateTime
        {
            get => _endDateTime;
            set
            {
                if (_endDateTime != value)
                {
                    _endDateTime = value;
                    RaisePropertyChanged(nameof(EndDateTime));
                }
            }
        }

        public string FullNameSearchText
        {
            get => _fullNameSearchText;
            set
            {
                if (_fullNameSearchText != value)
                {
                    _fullNameSearchText = value;
                    // The filter is rebuilt on every change of text, before the change
                    // notification is raised.
                    ExecuteFullNameSearchCommand();
                    RaisePropertyChanged(nameof(FullNameSearchText));
                }
            }
        }

        /// <summary>
        /// PreviousPageModel must be a BackupOfficerListPageModel, otherwise this cast throws
        /// InvalidCastException.
        /// </summary>
        public BackupOfficerListPageModel Parent => (BackupOfficerListPageModel) PreviousPageModel;

        public ICommand SaveCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public BackupOfficerDetailPageModel()
        {
            SaveCommand = GetTapCommand(ExecuteSaveCommand);
            // Wrapped in an async lambda because delete awaits the user's confirmation.
            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
            CancelCommand = GetTapCommand(ExecuteCancelCommand);
        }

        public void Init(BackupOfficerModel model)
        {
            GroupId = Parent.Parent.DailyEventGroupId;
            CurrentBackupOfficer = model;
            EndDateTime = model.EndDate;
            StartDateTime = model.StartDate;

            // An OfficerId of zero or less marks an entry with no officer chosen yet, such as the
            // one the list page's add command creates; only then is the pick list built.
            if (CurrentBackupOfficer.OfficerId <= 0)
            {
                IsNewOfficerVisible = true;
                // Placeholder written onto the entry itself, shown until an officer is picked.
                CurrentBackupOfficer.FullName = "New Officer";
                LoadAvailableBackupOfficers(model.AvailableBackupOfficers);
            }
        }

        /// <summary>
        /// Each user must have an Id, since Id.Value is read; names take the form "LastName,
        /// FirstName".
        /// </summary>
        void LoadAvailableBackupOfficers(List<User> availableBackupOfficers)
        {
            AvailableBackupOfficers = new List<BackupOfficerModel>();
            availableBackupOfficers.ForEach((b) =>
            {
                AvailableBackupOfficers.Add(new BackupOfficerModel
                {
                    OfficerId = b.Id.Value,
                    FullName = $"{b.Person.LastName}, {b.Person.FirstName}"
                });
            });
            
            // Sorting the "LastName, FirstName" strings orders officers by last name first.
            AvailableBackupOfficers = AvailableBackupOfficers.OrderBy(o => o.FullName).ToList();
            // A separate copy, so the filtered list and the full list never share one instance.
            FilteredBackupOfficers = AvailableBackupOfficers.ToList();
        }

        public void ExecuteSaveCommand()
        {
            Analytics.TrackEvent("Daily Event Save Backup Officer");
            // Saving is refused while no officer is chosen; the toast shows and the modal stays
            // open.
            if (CurrentBackupOfficer.OfficerId <= 0)
            {
                WarningToastNotification("Please select an officer");
                return;
            }

            DisplayLoading(LabelResources.Saving);
            CurrentBackupOfficer.StartDate = StartDateTime;
            CurrentBackupOfficer.EndDate = EndDateTime;

            // An entry opened from the list is already in it, so only a new entry gets appended
            // here.
            if (!Parent.Parent.DailyEventModel.BackupOfficerList.Contains(CurrentBackupOfficer))
            {
                Parent.Parent.DailyEventModel.BackupOfficerList.Add(CurrentBackupOfficer);
            }

            DismissLoading();
            // The saved entry is handed back to the list page as the modal's result.
            PopModalPageModel(CurrentBackupOfficer);
        }

        public async Task ExecuteDeleteCommand()
        {
            Analytics.TrackEvent("Daily Event Delete Backup Officer");
            var result = await ConfirmDelete();
            // If the user declines, nothing is removed and the modal stays open.
            if (result)
            {
                Parent.Parent.DailyEventModel.BackupOfficerList.Remove(CurrentBackupOfficer);
                SuccessToastNotification(NotificationResources.SuccessDeletedSuccessfully);
                PopModalPageModel(CurrentBackupOfficer);
            }
        }

        public void ExecuteCancelCommand()
        {
            // A null result means nothing was saved, and any edited dates are dropped.
            PopModalPageModel(null);
        }

        public void ExecuteFullNameSearchCommand()
        {
            // Case-insensitive substring match, done by upper-casing both sides, so "ox" matches
            // "FOX, ...". Empty or whitespace text restores a full copy of the list.
            FilteredBackupOfficers = !string.IsNullOrWhiteSpace(FullNameSearchText) ? AvailableBackupOfficers
                .Where(x => x.FullName.ToUpper().Contains(FullNameSearchText.ToUpper())).ToList() : AvailableBackupOfficers.ToList();
        }
    }
}
