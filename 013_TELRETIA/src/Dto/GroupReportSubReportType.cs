/*
 * GroupReportSubReportType gives a group a custom label for a pairing of report type and sub
 * report type.
 */
using SQLite;

namespace TELRETIA.Dto
{
    public class GroupReportSubReportType
    {
        public bool IsInactive { get; set; }

        public string RecordDate { get; set; }
        public int? Recorder { get; set; }

        /// <summary>
        /// sqlite-net fills this nullable auto-increment Id with the new rowid after insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? GroupId { get; set; }
        public int? ReportTypeId { get; set; }
        public int? SubReportTypeId { get; set; }
        public string CustomLabel { get; set; }
    }
}
