/*
 * User record that sqlite-net stores in the User table with a nullable Id as primary key. The
 * linked Person and the GroupIds list are marked Ignore, so they are not stored as columns.
 */
using SQLite;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    [Table("User")]
    public class User
    {
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        [PrimaryKey]
        public int? Id { get; set; }
        /// <summary>
        /// fk_Person is stored as a column, while the Person object it may be loaded into is
        /// ignored.
        /// </summary>
        public int? fk_Person { get; set; }
        public string User1 { get; set; }
        public string CitationName { get; set; }
        public bool IsJuvenileRestricted { get; set; }
        public bool IsReviewed { get; set; }
        public string AKA { get; set; }
        public int? fk_ResponderType { get; set; }
        public int? fk_Department { get; set; }

        /// <summary>
        /// Ignore makes sqlite-net skip Person and GroupIds, so both come back null from a table
        /// read.
        /// </summary>
        [Ignore]
        public Person Person { get; set; }
        [Ignore]
        public System.Collections.Generic.List<int> GroupIds { get; set; }
        /// <summary>
        /// An attribute applies only to the property right after it, so thumbnail and
        /// HasConfidentialAccess are ordinary columns.
        /// </summary>
        public string thumbnail { get; set; }
        public bool HasConfidentialAccess { get; set; }
	}
}
