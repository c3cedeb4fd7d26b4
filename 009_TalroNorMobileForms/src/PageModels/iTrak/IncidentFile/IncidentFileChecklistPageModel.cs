using System.Linq;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.iTrak;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    /// <summary>
    /// The checklist of an incident file's specific: tapping an item ticks or unticks it, and
    /// "Select All" ticks them all. The ticked items are kept in the file's Checklist.
    /// </summary>
    public class IncidentFileChecklistPageModel : ITrakBasePageModel
    {
        private bool _selectedAll;

        public IncidentFileDetailPageModel Parent => (IncidentFileDetailPageModel)PreviousPageModel;

        public ObservableRangeCollection<IncidentFileChecklistItemModel> ChecklistItems { get; } = new ObservableRangeCollection<IncidentFileChecklistItemModel>();

        public bool SelectedAll
        {
            get => _selectedAll;
            set
            {
                if (_selectedAll == value)
                {
                    return;
                }

                _selectedAll = value;
                RaisePropertyChanged(nameof(SelectedAll));

                // Switching it on ticks every item; switching it off unticks them, but not when
                // it goes off because one item was unticked.
                if (value || ChecklistItems.All(x => x.IsSelected))
                {
                    foreach (var item in ChecklistItems)
                    {
                        item.IsSelected = value;
                    }

                    SaveChecklist();
                }
            }
        }

        /// <summary>
        /// A tap toggles the item; the selection itself is not kept.
        /// </summary>
        public IncidentFileChecklistItemModel SelectedChecklistItem
        {
            get => null;
            set
            {
                if (value != null && !Parent.Parent.IsReadOnly)
                {
                    value.IsSelected = !value.IsSelected;
                    SaveChecklist();
                }

                RaisePropertyChanged(nameof(SelectedChecklistItem));
            }
        }

        public void Init()
        {
            var checkedItems = IncidentFileDetailPageModel.GetCheckedItems(Parent.Parent.IncidentFileModel.Checklist);

            ChecklistItems.ReplaceRange(Parent.GetChecklistDropdowns().Select(x => new IncidentFileChecklistItemModel
            {
                Checklist = x.Value,
                IsSelected = checkedItems.Contains(x.Value)
            }));

            _selectedAll = ChecklistItems.Count > 0 && ChecklistItems.All(x => x.IsSelected);
            RaisePropertyChanged(nameof(SelectedAll));
        }

        private void SaveChecklist()
        {
            Parent.Parent.IncidentFileModel.Checklist = string.Join(IncidentFileDetailPageModel.ChecklistSeparator.ToString(),
                ChecklistItems.Where(x => x.IsSelected).Select(x => x.Checklist));

            _selectedAll = ChecklistItems.Count > 0 && ChecklistItems.All(x => x.IsSelected);
            RaisePropertyChanged(nameof(SelectedAll));

            Parent.GetChecklistCount();
        }
    }
}
