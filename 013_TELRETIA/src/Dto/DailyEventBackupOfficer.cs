/*
 * Defines two backup officer shapes. DailyEventBackupOfficer links to a daily event through
 * DailyEventId and holds string times. DailyEventBackupOfficerSQLite holds typed dates and a name,
 * is keyed by its own auto-incremented OfficerSQLiteId, and keeps Id as a separate plain column.
 */
using System;
using SQLite;
using System.Diagnostics.CodeAnalysis;
namespace TELRETIA.Dto
{
    public class DailyEventBackupOfficer
    {
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public int Id { get; set; }
        public int? DailyEventId { get; set; }
        public string EventStart { get; set; }
        public string EventEnd { get; set; }
        public bool? AddBackupOfficer { get; set; }
        public int? OfficerId { get; set; }
    }

    public class DailyEventBackupOfficerSQLite
    {
        public string FullName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// SQLite assigns this key on insert, so new rows can leave it at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int OfficerSQLiteId { get; set; }
    }
}
