/*
 * Backs the tab where a user edits the custom print header and footer for one group. It reads and
 * writes its settings through the tabbed parent (PreviousPageModel), so every edit made here is
 * what the parent compares with its snapshot and later saves. Init fills the group picker with the
 * groups in which the user holds the Administrator role. Picking a different group first asks the
 * parent whether there are unsaved text edits, optionally saves them, and then loads that group's
 * settings from cache or as a new record. The header and footer inputs are enabled only after a
 * group with a positive Id has been loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Core.Authorization;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class PrintSettingsPageModel : TalroNorBasePageModel
    {
        #region Parent

        /// <summary>
        /// The cast only succeeds when this model was resolved with the tabbed model as its
        /// previous model, which is what the tabbed Init passes.
        /// </summary>
        public PrintSettingsTabbedPageModel Parent =>
            (PrintSettingsTabbedPageModel) PreviousPageModel;

        #endregion

        #region Properties / Variables

        /// <summary>
        /// Assigning replaces the parent's object, which also re-baselines the parent's change
        /// snapshot. HeaderText and FooterText are raised too because they read through this
        /// object.
        /// </summary>
        public PrinterSettings PrintSettings
        {
            get => Parent.PrintSettings;
            set
            {
                Parent.PrintSettings = value;
                RaisePropertyChanged();
                RaisePropertyChanged("HeaderText");
                RaisePropertyChanged("FooterText");
            }
        }

        /// <summary>
        /// Placeholder Id -1 is a value LoadGroupPrintSettings treats as no group, so nothing loads
        /// until a real group is picked.
        /// </summary>
        private Group _selectedGroup = new Group {Id = -1, Name = "-- Select -- "};

        public ObservableRangeCollection<AutoCompleteObject> Groups { get; set; } = new ObservableRangeCollection<AutoCompleteObject>();

        public Group SelectedGroup
        {
            get => _selectedGroup;
            set
            {
                _selectedGroup = value;
                RaisePropertyChanged();
            }
        }

        private readonly IUserPermissionData _userPermissionData;
        private readonly IGroupData _groupData;
        private readonly PrinterSettingsData _printerSettingsData;

        #region Header Properties

        private bool _headerTextEnabled;

        public bool HeaderTextEnabled
        {
            get => _headerTextEnabled;
            set
            {
                _headerTextEnabled = value;
                RaisePropertyChanged();
            }
        }

        public string HeaderText
        {
            // Edits go straight into the shared PrinterSettings, which is the object
            // HasPrintSettingsChanges compares with the parent's snapshot.
            get => PrintSettings.CustomHeaderText;
            set
            {
                PrintSettings.CustomHeaderText = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Footer Properties

        private bool _footerTextEnabled;

        public bool FooterTextEnabled
        {
            get => _footerTextEnabled;
            set
            {
                _footerTextEnabled = value;
                RaisePropertyChanged();
            }
        }

        public string FooterText
        {
            get => PrintSettings.CustomFooterText;
            set
            {
                PrintSettings.CustomFooterText = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        public ICommand GroupSelectedCommand { get; private set; }

        #endregion

        #region Constructor

        public PrintSettingsPageModel(IUserPermissionData userPermissionData,
            IGroupData groupData, PrinterSettingsData printerSettingsData)
        {
            _userPermissionData = userPermissionData;
            _groupData = groupData;
            _printerSettingsData = printerSettingsData;

            GroupSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteGroupSelectedCommand);
        }

        #endregion

        #region Commands

        public void Init()
        {
            // Skipped when already filled, so calling Init again does not duplicate the entries.
            if (Groups.Count == 0)
            {
                var dataGroups = new List<AutoCompleteObject>();
                var groupList = _groupData.GetAllGroups();

                foreach (var group in groupList)
                {
                    // A group without an Id gets -1 so that .Value can be read below. Selecting
                    // such a group loads nothing, because LoadGroupPrintSettings requires an Id
                    // greater than 0.
                    if (group.Id == null)
                        group.Id = -1;

                    var hasPermissions = _userPermissionData.UserIsGrantedRoleInGroup(RoleType.Administrator, group.Id.Value);

                    // Populate User Access Groups
                    if (hasPermissions)
                    {
                        dataGroups.Add(new AutoCompleteObject(group.Name, group.Id.Value, ""));
                    }
                }

                // The list is sorted by display text and added as one range.
                Groups.AddRange(dataGroups.OrderBy(x => x.AutoCompleteObjectText), NotifyCollectionChangedAction.Add);

            }
        }

        public void ExecuteGroupSelectedCommand(AutoCompleteObject selectedItem)
        {
            // Reselecting the group already shown is ignored, so it cannot reload the group and
            // replace pending edits.
            if (selectedItem != null && selectedItem.AutoCompleteObjectId != SelectedGroup.Id)
            {
                if (Parent.HasPrintSettingsChanges())
                {
                    // The continuation runs after the prompt on the calling (UI) context; "No"
                    // discards edits because loading the new group replaces PrintSettings.
                    DisplayConfirmation("Confirmation", "This group has unsaved changes, do you want to save your changes", "Yes", "No").ContinueWith(async t =>
                   {
                       if (t.Result)
                       {
                           DisplayLoading("Loading...");

                           // The save runs off the UI thread and is awaited, so the old group's
                           // settings are saved before PrintSettings is replaced below.
                           await System.Threading.Tasks.Task.Run(() => { Parent.SaveCurrentPrintSettings(); });

                           DismissLoading();
                       }

                       SelectedGroup = _groupData.GetGroupById(selectedItem.AutoCompleteObjectId);

                       LoadGroupPrintSettings();
                   }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    // With no unsaved text edits, the switch happens immediately without a prompt.
                    SelectedGroup = _groupData.GetGroupById(selectedItem.AutoCompleteObjectId);
                    LoadGroupPrintSettings();
                }
            }
        }

        public void LoadGroupPrintSettings()
        {
            // Both inputs are disabled first. A null selection, a null Id, or an Id of 0 or less
            // (such as the -1 placeholder) leaves them disabled and keeps the previous
            // PrintSettings.
            HeaderTextEnabled = false;
            FooterTextEnabled = false;
            if (SelectedGroup != null && SelectedGroup.Id != null && SelectedGroup.Id > 0)
            {
                HeaderTextEnabled = true;
                FooterTextEnabled = true;
                // A group with nothing cached gets a blank PrinterSettings carrying only its
                // GroupId, which SaveCurrentPrintSettings reads through GroupId.Value. Assigning
                // through PrintSettings re-snapshots the parent, so a freshly loaded group counts
                // as unchanged.
                var printSettings = _printerSettingsData.GetPrinterSettingsByGroupIdCache(SelectedGroup.Id) ?? new PrinterSettings {GroupId = SelectedGroup.Id.Value};
                PrintSettings = printSettings;
            }
        }

        #endregion
    }
}
