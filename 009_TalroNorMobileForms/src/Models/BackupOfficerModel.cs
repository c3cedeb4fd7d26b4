using System;
using System.Collections.Generic;
using Common.Mobile.Forms.Models;
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// An officer backing up a daily event, and when.
    /// </summary>
    public class BackupOfficerModel : BaseModel
    {
        private string _fullName;
        private DateTime _startDate;
        private DateTime _endDate;

        /// <summary>
        /// The stored backup officer's id; 0 for one added on the device.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The officer's user id; 0 or less until an officer is picked.
        /// </summary>
        public int OfficerId { get; set; }

        public string FullName { get => _fullName; set => SetProperty(ref _fullName, value); }

        public DateTime StartDate { get => _startDate; set => SetProperty(ref _startDate, value); }

        public DateTime EndDate { get => _endDate; set => SetProperty(ref _endDate, value); }

        /// <summary>
        /// The officers of the event's group who may be picked.
        /// </summary>
        public List<User> AvailableBackupOfficers { get; set; }

        public BackupOfficerModel Clone()
        {
            return ShallowCopy<BackupOfficerModel>();
        }

        public override bool Equals(object obj)
        {
            return obj is BackupOfficerModel other
                   && Id == other.Id
                   && OfficerId == other.OfficerId
                   && StartDate == other.StartDate
                   && EndDate == other.EndDate;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id, OfficerId);
        }
    }
}
