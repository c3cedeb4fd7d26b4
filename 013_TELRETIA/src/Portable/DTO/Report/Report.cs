/*
 * Header of a report stored in ReportTable: a Guid id, status, tracking and reference numbers, an
 * offline mobile number, and report type, disposition, group and guard tour schedule ids. Address,
 * dates and narrative are separate DtoBase tables that point back through ReportId.
 */
using System;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using SQLite;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.Report
{
    [JsonObject(Title = "ReportTable")]
    public class Report : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ReportTable";
        /// <summary>
        /// Creates an empty ReportAddress, so a new report's address is non-null; the three dates
        /// and the narrative start null.
        /// </summary>
        public Report()
        {
            ReportAddress = new ReportAddress();
        }

        /// <summary>
        /// The Guid key is stored in the column named id; the child classes reference it by this
        /// property name.
        /// </summary>
        [Column("id")]
        public Guid ReportId { get; set; }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        public ReportStatus Status { get; set; }
        public int TrackingNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public string OfflineMobileNumber { get; set; }
        public int ReportTypeId { get; set; }
        public int? DispositionId { get; set; }
        public int? GroupId { get; set; }
        public int? GuardTourScheduleId { get; set; }
        /// <summary>
        /// [Ignore] keeps these nested objects out of ReportTable's columns; they are stored in
        /// their own tables.
        /// </summary>
        [Ignore]
        public ReportAddress ReportAddress { get; set; }
        [Ignore]
        public ReportDate DateReported { get; set; }
        [Ignore]
        public ReportDate OccurredDate { get; set; }
        [Ignore]
        public ReportDate OccurredEndDate { get; set; }
        [Ignore]
        public ReportNarrative Narrative { get; set; }
    }
}
