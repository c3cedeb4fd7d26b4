/*
 * Stores the signed-in person in its own CurrentPerson table, reusing the fields of the Person
 * DTO.
 */
using TELRETIA.Dto;
using SQLite;

namespace TELRETIA.Mobile.Core.Models
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Table("CurrentPerson")]
    public class CurrentPerson : Person
    {
        public CurrentPerson()
        {

        }

        /// <summary>
        /// Copies only these eight Person properties one by one; a null basePerson throws
        /// NullReferenceException on the first read.
        /// </summary>
        public CurrentPerson(Person basePerson)
        {
            this.FirstName = basePerson.FirstName;
            this.Id = basePerson.Id;
            this.IdNumber = basePerson.IdNumber;
            this.IsInactive = basePerson.IsInactive;
            this.LastName = basePerson.LastName;
            this.MiddleName = basePerson.MiddleName;
            this.RecordDate = basePerson.RecordDate;
            this.Recorder = basePerson.Recorder;
        }
    }
}
