/*
 * Links a report to a guard tour schedule; ReportId is the key, so each report appears once.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class GuardTourScheduleReportModel
    {
        [SQLite.PrimaryKey]
        public string ReportId { get; set; }

        public int GuardTourScheduleId { get; set; }
    }
}
