/*
 * Shows the dynamic forms attached to one guard tour checkpoint, required forms first, and tracks
 * whether every required form has been completed. Init must receive the checkpoint and subscribes
 * to its PropertyChanged, so that a change to Completed re-raises the completion flag;
 * ExecuteCloseCommand removes that handler. Each refresh rebuilds the list from the checkpoint's
 * LocationDynamicForms, using the patrol id from the grandparent page model, and asks
 * IGuardTourData whether the required form ids are complete. Selecting a form records its id on
 * the checkpoint and opens the detail page, while completing hands the work to the parent
 * checkpoint page.
 */
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.DynamicForms;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class DynamicFormListPageModel : TalroNorBasePageModel
    {
        private readonly IGuardTourData _guardTourData;
        private ObservableRangeCollection<LocationDynamicFormModel> _locationDynamicFormModels = new ObservableRangeCollection<LocationDynamicFormModel>();
        /// <summary>
        /// A hard cast that throws when the previous page model is another type; RefreshList also
        /// reads Parent.Parent.GuardTourPatrol.
        /// </summary>
        public GuardTourCheckpointPageModel Parent => (GuardTourCheckpointPageModel)PreviousPageModel;

        private bool _allRequiredFormsCompleted = true;
        public bool AllRequiredFormsCompleted
        {
            // Once the checkpoint is Completed, the getter returns false whatever was stored:
            // stored true with Completed true reads as false.
            get => _guardTourCheckpoint?.Completed == true ? false : _allRequiredFormsCompleted;
            set
            {
                _allRequiredFormsCompleted = value;
                RaisePropertyChanged();
            }
        }

        public ObservableRangeCollection<LocationDynamicFormModel> LocationDynamicFormModels
        {
            get => _locationDynamicFormModels;
            set
            {
                if (_locationDynamicFormModels != value)
                {
                    _locationDynamicFormModels = value;
                    RaisePropertyChanged();
                }
            }
        }
        private LocationDynamicFormModel _selectedLocationDynamicFormModel;
        public LocationDynamicFormModel SelectedLocationDynamicFormModel
        {
            get => _selectedLocationDynamicFormModel;
            set
            {
                // The same tap-handler pattern: open the form, then clear the selection so it can
                // be chosen again.
                _selectedLocationDynamicFormModel = value;
                ExecuteSelectedLocationDynamicFormCommand(_selectedLocationDynamicFormModel);
                _selectedLocationDynamicFormModel = null;
                RaisePropertyChanged();
            }
        }
        private GuardTourCheckpointModel _guardTourCheckpoint;
        public ICommand CompleteCheckpointCommand { get; }

        public DynamicFormListPageModel(IGuardTourData guardTourData)
        {
            _guardTourData = guardTourData;
            CompleteCheckpointCommand = GetTapCommandAsync(async () => await ExecuteCompleteCheckpointCommand());
            CloseCommand = GetTapCommand(ExecuteCloseCommand);
        }
        public void Init(GuardTourCheckpointModel checkpoint)
        {
            Analytics.TrackEvent("Guard Tour Dynamic Form List Opened");
            _guardTourCheckpoint = checkpoint;
            // ExecuteCloseCommand is the only shown place that removes this handler.
            _guardTourCheckpoint.PropertyChanged += HandleCheckpointCompleted;
            RefreshList();
        }

        public override void ReverseInit(object value)
        {
            // Rebuilding after the detail page closes lets AllRequiredFormsCompleted reflect the
            // answers just saved.
            base.ReverseInit(value);
            RefreshList();
        }

        private void HandleCheckpointCompleted(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Completed")
            {
                // The getter depends on the checkpoint's Completed, so the change is raised here
                // by hand.
                OnPropertyChanged("AllRequiredFormsCompleted");
            }
        }

        private void RefreshList()
        {
            // Cleared first, so when the checkpoint has no forms the AddRange below is skipped and
            // the list stays empty.
            LocationDynamicFormModels.Clear();
            var locationDynamicFormModels = new List<LocationDynamicFormModel>();
            foreach (LocationDynamicForm locationDynamicForm in _guardTourCheckpoint.LocationDynamicForms)
            {
                locationDynamicFormModels.Add(locationDynamicForm.ToLocationDynamicFormModel(Parent.Parent.GuardTourPatrol.GuardTourPatrolId, _guardTourCheckpoint.Checkpoint.GuardTourPatrolCheckpointId));
            }

            if (locationDynamicFormModels.Count > 0)
            {
                // Required forms come first because true sorts after false and the order is
                // descending; titles then run alphabetically: required "Fire" and "Alarm" with
                // optional "Notes" give Alarm, Fire, Notes.
                LocationDynamicFormModels.AddRange(locationDynamicFormModels
                        .OrderByDescending(x => x.IsRequired)
                        .ThenBy(x => x.DynamicFormTitle), NotifyCollectionChangedAction.Add
                    );
            }

            // Only required ids are checked; when no form is required the list is empty and the
            // answer comes from the data service.
            var locationDynamicFormIds = LocationDynamicFormModels.Where(p => p.IsRequired).Select(p => p.LocationDynamicFormId).ToList();
            AllRequiredFormsCompleted = _guardTourData.IsCheckpointDynamicFormRequirementComplete(locationDynamicFormIds, Parent.Parent.GuardTourPatrol.GuardTourPatrolId, _guardTourCheckpoint.Checkpoint.GuardTourPatrolCheckpointId);
        }

        public void ExecuteSelectedLocationDynamicFormCommand(LocationDynamicFormModel selectedLocationDynamicFormModel)
        {
            if (selectedLocationDynamicFormModel != null)
            {
                // The detail page receives the checkpoint rather than the form model, so the
                // chosen form travels as this id.
                _guardTourCheckpoint.SelectedLocationDynamicFormId = selectedLocationDynamicFormModel.LocationDynamicFormId;
                PushModalPageModel<DynamicFormDetailPageModel>(_guardTourCheckpoint);
            }
        }

        public async Task ExecuteCompleteCheckpointCommand()
        {
           // ExecuteCloseCommand goes along as a callback that the parent can use to close this
           // page.
           await Parent.ExecuteCompleteCheckpointFromDynamicForm(_guardTourCheckpoint, ExecuteCloseCommand);
        }


        private void ExecuteCloseCommand()
        {
            // The handler is detached and the parent's selection cleared before popping, so the
            // checkpoint can be selected again.
            _guardTourCheckpoint.PropertyChanged -= HandleCheckpointCompleted;
            Parent.SelectedCheckpoint = null;
            PopPageModel();
        }
    }
}
