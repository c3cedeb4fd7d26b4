/*
 * Minimal person row in the SQLite table Person, keyed by the nullable Id marked as primary key,
 * with IdNumber and the three name parts.
 */
namespace TELRETIA.Dto
{
    using SQLite;

    [Table("Person")]
    public class Person
    {
        public bool IsInactive { get; set; }
	    public string RecordDate { get; set; }
	    public int Recorder { get; set; }
        [PrimaryKey]
        public int? Id { get; set; }
        public string IdNumber { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
    }
}
