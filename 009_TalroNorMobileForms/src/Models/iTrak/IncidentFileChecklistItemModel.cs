using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// One item of an incident file's checklist, ticked or not.
    /// </summary>
    public class IncidentFileChecklistItemModel : BaseModel
    {
        private bool _isSelected;

        public string Checklist { get; set; }

        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    }
}
