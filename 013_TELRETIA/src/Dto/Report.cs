/*
 * Report record that sqlite-net stores in the OldReport table. Scalar fields map to columns, while
 * the nested address, dates, citations and status are marked Ignore and are not stored in that
 * table.
 */
using SQLite;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    /// <summary>
    /// The Table attribute makes sqlite-net read and write this class against the OldReport table
    /// instead of a table named after the class.
    /// </summary>
    [Table("OldReport")]
    public class Report
    {
        /// <summary>
        /// Id is a string, matching the string fk_Report fields in ReportAddress and ReportDate.
        /// </summary>
        public string Id { get; set; }
        public bool IsInactive { get; set; }
        /// <summary>
        /// Dates in this record, such as RecordDate, ReviewDate, ReleaseDate, BoloExpirationDate
        /// and SubmitDate, are kept as strings, and nothing here parses them.
        /// </summary>
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public int TrackingNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public string OfflineMobileNumber { get; set; }
        public int ReportTypeId { get; set; }
        public int? DispositionId { get; set; }
        public int? StatusId { get; set; }
        public int? GroupId { get; set; }
        public int? Reviewer { get; set; }
        public string ReviewDate { get; set; }
        public bool IsReportVisited { get; set; }
        public string Investigation { get; set; }
        public string ReleaseDate { get; set; }
        public int? MethodofReporting { get; set; }
        public string RelatedNumber { get; set; }
        public string RelatedEvent { get; set; }
        public string BoloExpirationDate { get; set; }
        public string SubmitDate { get; set; }
        public string EventSynopsis { get; set; }
        public int? GuardTourScheduleId { get; set; }


        /// <summary>
        /// sqlite-net skips Ignore properties, so a Report read back from the table has these
        /// members null until they are filled in separately.
        /// </summary>
        [Ignore]
        public ReportAddress ReportAddress { get; set; }
        [Ignore]
        public ReportDate OccurredDate { get; set; }
        [Ignore]
        public ReportDate PaidDate { get; set; }
        [Ignore]
        public ReportDate DueDate { get; set; }

        [Ignore]
        public Citation Citation { get; set; }

        [Ignore]
        public WarrantCitation WarrantCitation { get; set; }

        [Ignore]
        public Status ReportStatus { get; set; }
    }
}
