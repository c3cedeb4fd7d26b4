/*
 * GroupModuleReportType sets how one report type behaves in one group's module: review and
 * supplement flags and a mobile validation bypass.
 */
using SQLite;
using System;

namespace TELRETIA.Dto
{
    public class GroupModuleReportType
    {
        /// <summary>
        /// The key is supplied, not generated, and must be unique per row.
        /// </summary>
        [PrimaryKey]
        public int GroupModuleReportId { get; set; }
        public bool IsInactive { get; set; }
        /// <summary>
        /// RecordDate here is a DateTime, while most other records keep it as a string.
        /// </summary>
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public int ModuleReportId { get; set; }
        public int GroupId { get; set; }
        public bool IsReviewed { get; set; }
        public bool IsORIO { get; set; }
        public bool IncludeInSupplement { get; set; }
        public int ReportTypeId { get; set; }
        public bool BypassWebValidationInMobile { get; set; }
    }
}
