/*
 * Stores the signed-in user in its own CurrentUser table, reusing the fields of the User DTO so a
 * User instance can be turned into a row.
 */
using TELRETIA.Dto;
using SQLite;

namespace TELRETIA.Mobile.Core.Models
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Table("CurrentUser")]
    public class CurrentUser : User
    {
        public CurrentUser()
        {

        }

        /// <summary>
        /// Copies only these fourteen User properties one by one; a null baseUser throws
        /// NullReferenceException on the first read.
        /// </summary>
        public CurrentUser(User baseUser)
        {
            this.AKA = baseUser.AKA;
            this.CitationName = baseUser.CitationName;
            this.fk_Department = baseUser.fk_Department;
            this.fk_Person = baseUser.fk_Person;
            this.fk_ResponderType = baseUser.fk_ResponderType;
            this.HasConfidentialAccess = baseUser.HasConfidentialAccess;
            this.Id = baseUser.Id;
            this.IsInactive = baseUser.IsInactive;
            this.IsJuvenileRestricted = baseUser.IsJuvenileRestricted;
            this.IsReviewed = baseUser.IsReviewed;
            this.RecordDate = baseUser.RecordDate;
            this.Recorder = baseUser.Recorder;
            this.thumbnail = baseUser.thumbnail;
            this.User1 = baseUser.User1;
        }
    }
}
