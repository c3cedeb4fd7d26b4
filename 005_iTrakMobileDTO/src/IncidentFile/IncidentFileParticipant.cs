using System;
using Melberel.DataSync.Core;
using SQLite;

namespace iTrak.Mobile.DTO.IncidentFile
{
    /// <summary>
    /// A person taking part in an incident file, in a role; the person's own record is a
    /// Personnel, Contact or Subject, as PersonType says.
    /// </summary>
    public class IncidentFileParticipant : DtoBase
    {
        [Column("id")]
        public Guid ParticipantAssignmentGUID { get; set; }

        [Reference(typeof(IncidentFile), nameof(IncidentFile.IncidentFileId))]
        public Guid IncidentFileGuid { get; set; }
        public Guid PersonGuid { get; set; }
        public PersonType PersonType { get; set; }
        public string PersonId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public Guid PropertyGUID { get; set; }
        public string Property { get; set; }
        public Guid? ParticipantRoleGUID { get; set; }
        public string PrimaryRole { get; set; }
        public string SecondaryRole { get; set; }
        public string AssignedBy { get; set; }
        public DateTime AssignedDate { get; set; }
    }
}
