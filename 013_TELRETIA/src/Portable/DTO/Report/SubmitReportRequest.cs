/*
 * Asks to submit the report with this Guid, of the given ReportType, optionally under a review
 * set.
 */
using TELRETIA.Common.Enums;
using System;

namespace TELRETIA.Portable.DTO.Report
{
    public class SubmitReportRequest
    {
        public Guid ReportId { get; set; }
        public int? ReviewSet { get; set; }
        public ReportType ReportType { get; set; }
    }
}
