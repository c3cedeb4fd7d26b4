/*
 * Holds an iTrak incident file and the daily log it belongs to as bindable state. The fields the
 * tabs edit raise change notices through SetProperty, while ids, numbers, status and audit values
 * are plain properties. Clone makes a copy with its own participant collection. Equals compares
 * the ids and every editable field, so a clone can be checked against its source for changes,
 * though participants are not part of that comparison. GetHashCode uses only IncidentFileId.
 */
using System;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Models;
using iTrak.Mobile.DTO.IncidentFile;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// An iTrak incident file with the daily log it belongs to, as its tabs edit them.
    /// </summary>
    public class IncidentFileModel : BaseModel
    {
        /// <summary>
        /// The lookup fields start as AutoCompleteObject.Default rather than null, so a new file
        /// holds an object in each of them.
        /// </summary>
        private AutoCompleteObject _property = AutoCompleteObject.Default;
        private AutoCompleteObject _location = AutoCompleteObject.Default;
        private AutoCompleteObject _subLocation = AutoCompleteObject.Default;
        private string _synopsis;
        private string _dailyLogReference;
        private DateTime _reportedDate;
        private DateTime _incidentFileOccurredDate;
        /// <summary>
        /// Null when the incident has no end; Equals compares it with the static Equals, so two
        /// nulls match.
        /// </summary>
        private DateTime? _incidentFileOccurredTillDate;
        private bool _isEndDateVisible;
        private AutoCompleteObject _incidentType = AutoCompleteObject.Default;
        private AutoCompleteObject _specific = AutoCompleteObject.Default;
        private AutoCompleteObject _category = AutoCompleteObject.Default;
        private string _checklist;
        private string _custom3;
        private AutoCompleteObject _custom4 = AutoCompleteObject.Default;

        public Guid DailyLogId { get; set; }

        public string DailyLogNumber { get; set; }

        public Guid PropertyGUID { get; set; }

        public Guid? DepartmentGUID { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }

        public Guid IncidentFileId { get; set; }

        public string IncidentFileNumber { get; set; }

        public string IncidentFileStatus { get; set; }

        public DateTime? ClosedDate { get; set; }

        public AutoCompleteObject Property { get => _property; set => SetProperty(ref _property, value); }

        public AutoCompleteObject Location { get => _location; set => SetProperty(ref _location, value); }

        public AutoCompleteObject SubLocation { get => _subLocation; set => SetProperty(ref _subLocation, value); }

        public string Synopsis { get => _synopsis; set => SetProperty(ref _synopsis, value); }

        public string DailyLogReference { get => _dailyLogReference; set => SetProperty(ref _dailyLogReference, value); }

        public DateTime ReportedDate { get => _reportedDate; set => SetProperty(ref _reportedDate, value); }

        public DateTime IncidentFileOccurredDate { get => _incidentFileOccurredDate; set => SetProperty(ref _incidentFileOccurredDate, value); }

        public DateTime? IncidentFileOccurredTillDate { get => _incidentFileOccurredTillDate; set => SetProperty(ref _incidentFileOccurredTillDate, value); }

        public bool IsEndDateVisible { get => _isEndDateVisible; set => SetProperty(ref _isEndDateVisible, value); }

        public AutoCompleteObject IncidentType { get => _incidentType; set => SetProperty(ref _incidentType, value); }

        public AutoCompleteObject Specific { get => _specific; set => SetProperty(ref _specific, value); }

        public AutoCompleteObject Category { get => _category; set => SetProperty(ref _category, value); }

        public string Checklist { get => _checklist; set => SetProperty(ref _checklist, value); }

        public string Custom3 { get => _custom3; set => SetProperty(ref _custom3, value); }

        public AutoCompleteObject Custom4 { get => _custom4; set => SetProperty(ref _custom4, value); }

        /// <summary>
        /// The setter is private and only Clone replaces the collection, so the clone's list is a
        /// separate collection.
        /// </summary>
        public ObservableRangeCollection<IncidentFileParticipant> Participants { get; private set; } = new ObservableRangeCollection<IncidentFileParticipant>();

        public IncidentFileModel Clone()
        {
            // Both collections hold the same participant objects. Adding to or removing from the
            // clone's list leaves this file's list alone, but an edit to a participant shows in
            // both.
            var clone = ShallowCopy<IncidentFileModel>();
            clone.Participants = new ObservableRangeCollection<IncidentFileParticipant>(Participants);
            return clone;
        }

        public override bool Equals(object obj)
        {
            // DailyLogNumber, DepartmentGUID, CreatedBy, CreatedDate, IncidentFileNumber,
            // IncidentFileStatus, ClosedDate and Participants are left out. DateTime values
            // compare with ==, which looks at ticks and ignores Kind, so the same clock time
            // marked as UTC and as local counts as equal.
            return obj is IncidentFileModel other
                   && IncidentFileId == other.IncidentFileId
                   && DailyLogId == other.DailyLogId
                   && PropertyGUID == other.PropertyGUID
                   && Equals(Property, other.Property)
                   && Equals(Location, other.Location)
                   && Equals(SubLocation, other.SubLocation)
                   && Equals(Synopsis, other.Synopsis)
                   && Equals(DailyLogReference, other.DailyLogReference)
                   && ReportedDate == other.ReportedDate
                   && IncidentFileOccurredDate == other.IncidentFileOccurredDate
                   && IsEndDateVisible == other.IsEndDateVisible
                   && Equals(IncidentFileOccurredTillDate, other.IncidentFileOccurredTillDate)
                   && Equals(IncidentType, other.IncidentType)
                   && Equals(Specific, other.Specific)
                   && Equals(Category, other.Category)
                   && Equals(Checklist, other.Checklist)
                   && Equals(Custom3, other.Custom3)
                   && Equals(Custom4, other.Custom4);
        }

        public override int GetHashCode()
        {
            // Based on the one identity value that Equals always requires to match, so equal files
            // share a hash.
            return IncidentFileId.GetHashCode();
        }
    }
}
