/*
 * Incident entry of a report, which sqlite-net stores in the ReportIncident table with Id as the
 * primary key.
 */
using SQLite;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    [Table("ReportIncident")]
    public class ReportIncident
    {
        /// <summary>
        /// Every field here is nullable, the flags included, so any of them can be left unset in a
        /// row.
        /// </summary>
        public bool? IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public string ReportId { get; set; }
        public int? IncidentTypeId { get; set; }
        public bool? IsAttempted { get; set; }
        public int? CrimeClassId { get; set; }
         /// <summary>
         /// PrimaryKey makes the nullable Id the key column for this table.
         /// </summary>
         [PrimaryKey]
        public int? Id { get; set; }
        public bool? IsNibrsGroupedTab { get; set; }
        public int? ReportIncidentGroupedId { get; set; }
    }
}
