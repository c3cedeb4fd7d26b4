/*
 * One dated entry on a report in ReportDateTable, typed by ReportDateType, with an optional date
 * and a text type name, linked back by ReportId.
 */
using System;
using TELRETIA.Common.Enums;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using SQLite;

namespace TELRETIA.Portable.DTO.Report
{
    [JsonObject(Title = "ReportDateTable")]
    public class ReportDate : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ReportDateTable";

        /// <summary>
        /// Reads ReferenceId, which comes from DtoBase. The empty setter discards any value
        /// assigned here, so the id column always mirrors ReferenceId.
        /// </summary>
        [Column("id")]
        public Guid ReportDateId 
        { 
            get => ReferenceId; 
            set { }
        }
        [DateTimeLocal]
        public DateTime RecordDate { get; set; }

        [Reference(typeof(Report), nameof(Report.ReportId))]
        public Guid ReportId { get; set; }
        public ReportDateType DateTypeId { get; set; }
        [DateTimeLocal]
        public DateTime? Date { get; set; }
        public string DateType { get; set; }
    }
}
