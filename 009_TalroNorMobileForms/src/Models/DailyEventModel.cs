/*
 * Holds one officer's daily event as its edit tabs see it, with time range, location, note,
 * pass-down settings, linked report and backup officers. Most members are set through BaseModel's
 * SetProperty, and a few identity and label fields are plain properties. Clone gives the copy its
 * own event type, address and backup officer list. Equals then compares the copy with the original
 * field by field, so an edited copy can be told apart from the unedited one.
 */
using System;
using System.Linq;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// A daily event (an officer's activity) as its tabs edit it.
    /// </summary>
    public class DailyEventModel : BaseModel
    {
        private AutoCompleteObject _dailyEventType = AutoCompleteObject.Default;
        private DateTime _startDateTime;
        private DateTime _endDateTime;
        /// <summary>
        /// Both location ids start at -1 rather than 0, and that starting value takes part in
        /// Equals, so two fresh events match on these ids.
        /// </summary>
        private int _locationId = -1;
        private int _secondaryLocationId = -1;
        private LocationAddressModel _locationAddressModel = new LocationAddressModel();
        private string _note;
        private bool _includeInPassDown;
        private DateTime _passDownExpireDate;
        private Guid? _reportId;
        /// <summary>
        /// The list starts empty rather than null, but the setter accepts null, so Clone and Equals
        /// both have to allow a null list.
        /// </summary>
        private ObservableRangeCollection<BackupOfficerModel> _backupOfficerList = new ObservableRangeCollection<BackupOfficerModel>();

        public int Id { get; set; }

        public int GroupId { get; set; }

        /// <summary>
        /// Name of the event's group.
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Full name of the officer the event belongs to.
        /// </summary>
        public string Officer { get; set; }

        /// <summary>
        /// Group, Officer and IsMultipleFieldAddress raise no change notice and are left out of
        /// Equals, so events differing only there compare equal.
        /// </summary>
        public bool IsMultipleFieldAddress { get; set; }

        public AutoCompleteObject DailyEventType { get => _dailyEventType; set => SetProperty(ref _dailyEventType, value); }

        public DateTime StartDateTime { get => _startDateTime; set => SetProperty(ref _startDateTime, value); }

        public DateTime EndDateTime { get => _endDateTime; set => SetProperty(ref _endDateTime, value); }

        public int LocationId { get => _locationId; set => SetProperty(ref _locationId, value); }

        public int SecondaryLocationId { get => _secondaryLocationId; set => SetProperty(ref _secondaryLocationId, value); }

        public LocationAddressModel LocationAddressModel { get => _locationAddressModel; set => SetProperty(ref _locationAddressModel, value); }

        public string Note { get => _note; set => SetProperty(ref _note, value); }

        public bool IncludeInPassDown { get => _includeInPassDown; set => SetProperty(ref _includeInPassDown, value); }

        public DateTime PassDownExpireDate { get => _passDownExpireDate; set => SetProperty(ref _passDownExpireDate, value); }

        /// <summary>
        /// The case report made from this event, if any.
        /// </summary>
        public Guid? ReportId { get => _reportId; set => SetProperty(ref _reportId, value); }

        public ObservableRangeCollection<BackupOfficerModel> BackupOfficerList { get => _backupOfficerList; set => SetProperty(ref _backupOfficerList, value); }

        public DailyEventModel Clone()
        {
            // After the copy, the event type, address and backup list are replaced, so the clone
            // does not hold the instances the original holds for these three.
            var clone = ShallowCopy<DailyEventModel>();
            clone.DailyEventType = DailyEventType?.Clone();
            clone.LocationAddressModel = LocationAddressModel?.Clone();
            // A null list stays null; otherwise a new collection gets a clone of each officer in
            // the same order.
            clone.BackupOfficerList = BackupOfficerList == null ? null : new ObservableRangeCollection<BackupOfficerModel>(BackupOfficerList.Select(x => x.Clone()));
            return clone;
        }

        public override bool Equals(object obj)
        {
            // The static object.Equals treats two nulls as equal, so an event with no note matches
            // another with no note; DateTime == compares ticks only.
            return obj is DailyEventModel other
                   && Id == other.Id
                   && GroupId == other.GroupId
                   && Equals(DailyEventType, other.DailyEventType)
                   && StartDateTime == other.StartDateTime
                   && EndDateTime == other.EndDateTime
                   && LocationId == other.LocationId
                   && SecondaryLocationId == other.SecondaryLocationId
                   && Equals(LocationAddressModel, other.LocationAddressModel)
                   && Equals(Note, other.Note)
                   && IncludeInPassDown == other.IncludeInPassDown
                   && PassDownExpireDate == other.PassDownExpireDate
                   && Equals(ReportId, other.ReportId)
                   && CollectionEquals(BackupOfficerList, other.BackupOfficerList);
        }

        public override int GetHashCode()
        {
            // Only Id and GroupId are hashed, and Equals checks both, so equal events always hash
            // alike; events with Id 5 and GroupId 2 that differ only in Note share a hash but are
            // unequal.
            return HashCode.Combine(Id, GroupId);
        }
    }
}
