/*
 * Local pass-down log row in the "PassDownLog" table, holding a report reference, type, location,
 * group, dates and a read flag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using System;
using System.Diagnostics.CodeAnalysis;
using TELRETIA.Common.Enums;


namespace TELRETIA.Portable.DTO.PassDownLog
{
    [ExcludeFromCodeCoverage, Table("PassDownLog")]
    public class PassDownLog
    {
        /// <summary>
        /// SQLite assigns this key on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int SqliteId { get; set; }
        /// <summary>
        /// A string here, while PassDownIsRead and PassDownLogHubResponse hold report ids as Guid.
        /// </summary>
        public string ReportId { get; set; }
        public ReportType Type { get; set; }
        public string ReferenceNumber { get; set; }
        public string Location { get; set; }
        public string IncidentActivityType { get; set; }
        public DateTime RecordDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string GroupName { get; set; }
        public int GroupId { get; set; }
        public bool IsRead { get; set; }
    }
}
