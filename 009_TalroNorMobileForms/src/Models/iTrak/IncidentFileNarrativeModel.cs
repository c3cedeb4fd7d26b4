/*
 * Holds one narrative of an incident file as a bindable model. Title, TitleSelect and Narrative
 * raise change notifications through SetProperty, while the ids, dates and audit names are plain
 * properties. Clone returns a ShallowCopy, and Equals compares only the ids, the inactive flag and
 * the three editable values, so two copies that differ only in dates or in the creator and
 * modifier names count as equal.
 */
using System;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// A narrative (note) of an incident file.
    /// </summary>
    public class IncidentFileNarrativeModel : BaseModel
    {
        private string _title;
        /// <summary>
        /// Starts at AutoCompleteObject.Default rather than null.
        /// </summary>
        private AutoCompleteObject _titleSelect = AutoCompleteObject.Default;
        private string _narrative;

        public Guid IncidentFileNarrativeId { get; set; }

        public Guid IncidentFileId { get; set; }

        public DateTime RecordDate { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime? DateModified { get; set; }

        public string CreatedBy { get; set; }

        public string ModifiedBy { get; set; }

        public bool IsInactive { get; set; }

        public string Title { get => _title; set => SetProperty(ref _title, value); }

        /// <summary>
        /// The title picked from the dropdown; Title holds its text.
        /// </summary>
        public AutoCompleteObject TitleSelect { get => _titleSelect; set => SetProperty(ref _titleSelect, value); }

        public string Narrative { get => _narrative; set => SetProperty(ref _narrative, value); }

        public IncidentFileNarrativeModel Clone()
        {
            return ShallowCopy<IncidentFileNarrativeModel>();
        }

        public override bool Equals(object obj)
        {
            return obj is IncidentFileNarrativeModel other
                   && IncidentFileNarrativeId == other.IncidentFileNarrativeId
                   && IncidentFileId == other.IncidentFileId
                   && IsInactive == other.IsInactive
                   && Equals(Title, other.Title)
                   && Equals(TitleSelect, other.TitleSelect)
                   && Equals(Narrative, other.Narrative);
        }

        public override int GetHashCode()
        {
            // Equal narratives always share IncidentFileNarrativeId, so hashing that id alone
            // keeps the hash consistent with Equals.
            return IncidentFileNarrativeId.GetHashCode();
        }
    }
}
