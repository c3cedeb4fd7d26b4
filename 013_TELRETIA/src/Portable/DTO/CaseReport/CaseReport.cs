/*
 * Holds one case report row, keyed by a Guid mapped to column "id" and tied to its parent report
 * through ReportId, with domestic-violence, juvenile and confidential flags, a synopsis and
 * pass-down settings. The nested Report and the incident list are excluded from the SQLite mapping
 * and start out non-null. CaseReportSearchModel carries search inputs, and its IsSingleGroup flag
 * decides which officer control and which field-definition page and group the search uses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Report;
using SQLite;

namespace TELRETIA.Portable.DTO.CaseReport
{
    [JsonObject(Title = "CaseReportTable")]
    [ExcludeFromCodeCoverage]
    public class CaseReport : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "CaseReportTable";

        [Column("id")]
        public Guid CaseReportId { get; set; }
        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        [Reference(typeof(Report.Report), nameof(Portable.DTO.Report.Report.ReportId))]
        public Guid ReportId { get; set; }
        public bool? IsDomesticViolence { get; set; }
        public bool? IsJuvenileRelated { get; set; }
        public bool? IsConfidential { get; set; }
        public string Synopsis { get; set; }
        public bool? IncludeInPassDown { get; set; }
        [DateTimeLocal]
        public DateTime? PassDownExpireDate { get; set; }
        [Ignore]
        public List<ReportIncident> ReportIncidents { get; set; }
        [Ignore]
        public Report.Report Report { get; set; }

        /// <summary>
        /// Creates an empty Report and an empty incident list so callers can fill them without null
        /// checks; the ReportId property is not copied from the new Report.
        /// </summary>
        public CaseReport()
        {
            Report = new Report.Report();
            ReportIncidents = new List<ReportIncident>();
        }
    }

    public class CaseReportSearchModel
    {
        public bool IsSingleGroup { get; set; }
        public string ReportNumber { get; set; }
        public string OfflineMobileNumber { get; set; }
        public bool HasOfflineMobileNumber => !string.IsNullOrEmpty(OfflineMobileNumber);
        public DateTime ReportDateTime { get; set; }
        public string OfficerName { get; set; }
        public int GroupId { get; set; }
        public string ReportId { get; set; }
        public string OfficerNameControlId => this.IsSingleGroup ? "ddUserList" : "ddOfficerQuery";

        #region Self describing properties
        private const int ALL_GROUP_FIELDDEFPAGEID = 76;
        private const int SINGLE_GROUP_FIELDDEFPAGEID = 1;
        /// <summary>
        /// For example, IsSingleGroup true with GroupId 12 gives page 1 and FieldDefGroupId 12,
        /// while false gives page 76 and group -1.
        /// </summary>
        public int FieldDefPageId => this.IsSingleGroup ? SINGLE_GROUP_FIELDDEFPAGEID : ALL_GROUP_FIELDDEFPAGEID;
        public int FieldDefGroupId => this.IsSingleGroup ? this.GroupId : -1;
        public int Recorder { get; set; }
        #endregion
    }
}
