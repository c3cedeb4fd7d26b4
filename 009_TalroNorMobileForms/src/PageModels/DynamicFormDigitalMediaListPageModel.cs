/*
 * Lists the active digital media items attached to one dynamic form field and lets the user open,
 * add, save or remove them through a modal detail page. Init must run first with the field model:
 * it takes the label, takes the group id from the parent form page, and fills the bound list. Save
 * and remove change the field model's DynamicFormDataDigitalMedia collection on a background task,
 * then rebuild the displayed list on the UI thread from the items not marked inactive. Closing
 * writes "True" or "False" into the field's DataText, depending on whether any active media
 * remains, and then pops the modal.
 */
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Core;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Portable.DTO.DynamicForms;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class DynamicFormDigitalMediaListPageModel : TalroNorBasePageModel, IDigitalMediaListPageModel
    {
        /// <summary>
        /// -1 stands for no group; SetupPage falls back to it when the parent form's GroupId is
        /// null.
        /// </summary>
        private int _groupId = -1;
        public int GroupId
        {
            get => _groupId;
            set
            {
                if (_groupId != value)
                {
                    _groupId = value;
                    RaisePropertyChanged();
                }
            }
        }
        public DynamicFormFieldModel DynamicFormFieldModel { get; private set; }
        /// <summary>
        /// Null when the previous page model does not implement IDynamicFormDetailPageModel;
        /// IsReadOnly and SetupPage dereference it, so this page must be opened from such a page
        /// model.
        /// </summary>
        public IDynamicFormDetailPageModel Parent => PreviousPageModel as IDynamicFormDetailPageModel;
        private DynamicFormDataDigitalMedia _selectedDigitalMedia;
        private ObservableRangeCollection<DynamicFormDataDigitalMedia> _digitalMediaList = new ObservableRangeCollection<DynamicFormDataDigitalMedia>();
        public ObservableRangeCollection<DynamicFormDataDigitalMedia> DigitalMediaList
        {
            get => _digitalMediaList;
            set
            {
                if (_digitalMediaList != value)
                {
                    _digitalMediaList = value;
                    RaisePropertyChanged();
                }
            }
        }

        public DynamicFormDataDigitalMedia SelectedDigitalMedia
        {
            get => _selectedDigitalMedia;
            set
            {
                // The setter works as a tap handler: it opens the chosen item, then clears the
                // selection and raises the change so the same item can be tapped again.
                _selectedDigitalMedia = value;
                ExecuteSelectedDigitalMediaCommand(_selectedDigitalMedia);
                _selectedDigitalMedia = null;
                RaisePropertyChanged();
            }
        }

        private string _fieldName;
        public string FieldName
        {
            get => _fieldName;
            set
            {
                if (_fieldName != value)
                {
                    _fieldName = value;
                    RaisePropertyChanged();
                }
            }
        }
        public bool IsReadOnly => Parent.IsReadOnly;
        public ICommand AddDigitalMediaCommand { get; private set; }
        public DynamicFormDigitalMediaListPageModel()
        {
            AddDigitalMediaCommand = GetTapCommand(ExecuteAddDigitalMediaCommand);
            CloseCommand = GetTapCommand(ExecuteCloseCommand);
        }

        public void Init(DynamicFormFieldModel dynamicFormFieldModel)
        {
            DynamicFormFieldModel = dynamicFormFieldModel;
            SetupPage();
        }

        /// <summary>
        /// Runs when the detail page returns, so edits made there appear in the list.
        /// </summary>
        public override void ReverseInit(object value)
        {
            RefreshList();
        }

        public void ExecuteSelectedDigitalMediaCommand(DynamicFormDataDigitalMedia selectedDigitalMedia)
        {
            if (selectedDigitalMedia != null)
            {
                PushModalPageModel<DigitalMediaDetailPageModel>(selectedDigitalMedia);
            }
        }

        public void ExecuteAddDigitalMediaCommand()
        {
            Analytics.TrackEvent("Guard Tour Add Dynamic Form Digital Media Tapped");
            PushModalPageModel<DigitalMediaDetailPageModel>();
        }


        public void ExecuteCloseCommand()
        {
            RunOnUiThread(() =>
            {
                // Only active items count: with two items, one of them inactive, count is 1 and
                // DataText becomes "True"; with none left it becomes "False".
                int count = DynamicFormFieldModel.DynamicFormDataDigitalMedia.Count(x => !x.IsInactive);
                DynamicFormFieldModel.DataText = count > 0
                        ? bool.TrueString
                        : bool.FalseString;
            });
            PopModalPageModel();
        }

        public async Task SaveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Guard Tour Save Dynamic Form Digital Media Tapped");
            await Task.Run(() =>
            {
                // The cast throws InvalidCastException if any other IBinarySynchronizable type is
                // passed.
                DynamicFormDataDigitalMedia dynamicFormDigitalMedia = (DynamicFormDataDigitalMedia)digitalMedia;
                // An item already in the collection is not added twice and triggers no refresh
                // here; ReverseInit refreshes once the detail page returns.
                if (!DynamicFormFieldModel.DynamicFormDataDigitalMedia.Contains(dynamicFormDigitalMedia))
                {
                    DynamicFormFieldModel.DynamicFormDataDigitalMedia.Add(dynamicFormDigitalMedia);
                    RefreshList();
                }
            });
            // The toast follows the background work in both cases, whether or not the item was
            // new.
            SuccessToastNotification("Saved successfully");
        }

        public async Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Guard Tour Remove Dynamic Form Digital Media Tapped");
            await Task.Run(() =>
            {
                DynamicFormDataDigitalMedia dynamicFormDigitalMedia = (DynamicFormDataDigitalMedia)digitalMedia;

                // An item with a non-empty DigitalMediaId stays in the collection, flagged
                // inactive, so it leaves the display and the close count; an item whose id is
                // Guid.Empty is removed outright.
                if (dynamicFormDigitalMedia.DigitalMediaId != Guid.Empty)
                {
                    dynamicFormDigitalMedia.IsInactive = true;
                }
                else
                {
                    DynamicFormFieldModel.DynamicFormDataDigitalMedia.Remove(dynamicFormDigitalMedia);
                }
                RefreshList();
            });
        }

        public IBinarySynchronizable CreateDigitalMedia()
        {
            // The new item belongs to no field until SaveDigitalMedia adds it.
            return new DynamicFormDataDigitalMedia()
            {
                ItemTypeId = 158
            };
        }

        private void SetupPage()
        {
            FieldName = DynamicFormFieldModel.DynamicFormField.Label;
            GroupId = Parent.DynamicForm.GroupId ?? -1;
            RefreshList();
        }

        private void RefreshList()
        {
            // The snapshot is taken on the calling thread, which may be a background task, and
            // ReplaceRange then swaps the whole list on the UI thread.
            var digitalMediaList = DynamicFormFieldModel.DynamicFormDataDigitalMedia.Where(p => !p.IsInactive).ToList();
            RunOnUiThread(() =>
            {
                DigitalMediaList.ReplaceRange(digitalMediaList);
            });
        }
    }
}
