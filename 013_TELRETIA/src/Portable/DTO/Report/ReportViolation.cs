/*
 * A violation on a report in ReportViolationTable: an optional statute id and optional decimal
 * fine and new fine amounts, keyed by an int id column and linked to Report.ReportId.
 */
using System;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using SQLite;

namespace TELRETIA.Portable.DTO.Report
{
    [JsonObject(Title = "ReportViolationTable")]
    public class ReportViolation : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ReportViolationTable";

        [Column("id")]
        public int ReportViolationId { get; set; }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }

        [Reference(typeof(Report), nameof(Report.ReportId))]
        public Guid ReportId { get; set; }
        public int? StatuteId { get; set; }
        public decimal? FineAmount { get; set; }
        public decimal? NewFineAmount { get; set; }
    }
}
