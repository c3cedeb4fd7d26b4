/*
 * An incident on a report in ReportIncidentTable: incident type, whether it was attempted,
 * optional crime class, a grouped-tab flag and a grouped id, linked to Report.ReportId. Unlike
 * Report, its id column is an int.
 */
using System;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using SQLite;

namespace TELRETIA.Portable.DTO.Report
{
    [JsonObject(Title = "ReportIncidentTable")]
    public class ReportIncident : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ReportIncidentTable";

        [Column("id")]
        public int ReportIncidentId { get; set; }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }

        [Reference(typeof(Report), nameof(Report.ReportId))]
        public Guid ReportId { get; set; }
        public int IncidentTypeId { get; set; }
        public bool IsAttempted { get; set; }
        public int? CrimeClassId { get; set; }
        public bool? IsNibrsGroupedTab { get; set; }
        public int? ReportIncidentGroupedId { get; set; }
    }
}
