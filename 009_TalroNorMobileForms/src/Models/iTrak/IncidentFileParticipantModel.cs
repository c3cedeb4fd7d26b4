using System;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;
using iTrak.Mobile.DTO;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// A person taking part in an incident file, with the roles they play in it.
    /// </summary>
    public class IncidentFileParticipantModel : BaseModel
    {
        private bool? _defaultIsGlobal;
        private bool _isGlobal;
        private string _firstName;
        private string _middleName;
        private string _lastName;
        private string _fullName;
        private AutoCompleteObject _property = AutoCompleteObject.Default;
        private AutoCompleteObject _primaryRole = AutoCompleteObject.Default;
        private AutoCompleteObject _secondaryRole = AutoCompleteObject.Default;

        /// <summary>
        /// The person's record; empty for a person not yet created.
        /// </summary>
        public Guid PersonId { get; set; }

        /// <summary>
        /// The number the person is known by.
        /// </summary>
        public string ParticipantId { get; set; }

        public PersonType PersonType { get; set; }

        public Guid IncidentFileId { get; set; }

        public Guid PropertyGUID { get; set; }

        public Guid? DepartmentGUID { get; set; }

        public bool IsInactive { get; set; }

        public string AssignedBy { get; set; }

        public DateTime AssignedDate { get; set; }

        public string FirstName { get => _firstName; set => SetProperty(ref _firstName, value); }

        public string MiddleName { get => _middleName; set => SetProperty(ref _middleName, value); }

        public string LastName { get => _lastName; set => SetProperty(ref _lastName, value); }

        public string FullName { get => _fullName; set => SetProperty(ref _fullName, value); }

        public AutoCompleteObject Property { get => _property; set => SetProperty(ref _property, value); }

        public AutoCompleteObject PrimaryRole { get => _primaryRole; set => SetProperty(ref _primaryRole, value); }

        public AutoCompleteObject SecondaryRole { get => _secondaryRole; set => SetProperty(ref _secondaryRole, value); }

        /// <summary>
        /// Whether the person is seen at every property; the first value set is the default that
        /// RestoreIsGlobalToDefault brings back.
        /// </summary>
        public bool IsGlobal
        {
            get => _isGlobal;
            set
            {
                if (_defaultIsGlobal == null)
                    _defaultIsGlobal = value;

                SetProperty(ref _isGlobal, value);
            }
        }

        /// <summary>
        /// Undoes a change of IsGlobal that the user was not allowed to make.
        /// </summary>
        public void RestoreIsGlobalToDefault()
        {
            IsGlobal = _defaultIsGlobal ?? false;
        }

        public IncidentFileParticipantModel Clone()
        {
            return ShallowCopy<IncidentFileParticipantModel>();
        }

        public override bool Equals(object obj)
        {
            return obj is IncidentFileParticipantModel other
                   && PersonId == other.PersonId
                   && Equals(ParticipantId, other.ParticipantId)
                   && PersonType == other.PersonType
                   && IncidentFileId == other.IncidentFileId
                   && PropertyGUID == other.PropertyGUID
                   && IsInactive == other.IsInactive
                   && IsGlobal == other.IsGlobal
                   && Equals(FirstName, other.FirstName)
                   && Equals(MiddleName, other.MiddleName)
                   && Equals(LastName, other.LastName)
                   && Equals(Property, other.Property)
                   && Equals(PrimaryRole, other.PrimaryRole)
                   && Equals(SecondaryRole, other.SecondaryRole);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(PersonId, IncidentFileId);
        }
    }
}
