/*
 * Maps one citation row, keyed by an int in column "id" and linked to a parent report through
 * ReportId, with officer, statute, fine, permit and court fields. PaymentDueDate, the violation
 * list and the nested Report are not stored as columns.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Report;
using SQLite;

namespace TELRETIA.Portable.DTO.Citation
{
    [JsonObject(Title = "CitationTable")]
    public class Citation : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "CitationTable";

        [Column("id")]
        public int CitationId { get; set; }
        [DateTimeLocal]
        public System.DateTime RecordDate { get; set; }
        [Reference(typeof(Report.Report), nameof(Portable.DTO.Report.Report.ReportId))]
        public System.Guid ReportId { get; set; }
        public int IssuingOfficerId { get; set; }
        public int? StatuteId { get; set; }
        public bool? IsWarning { get; set; }
        /// <summary>
        /// Nullable, so an unset fine stays distinct from a fine of zero.
        /// </summary>
        public decimal? FineAmount { get; set; }
        public string PermitNumber { get; set; }
        public bool? IsCourtAppearance { get; set; }
        public int? CitationTypeId { get; set; }
        public string MobileNote { get; set; }
        [Ignore]
        public ReportDate PaymentDueDate { get; set; }
        [Ignore]
        public List<ReportViolation> ReportViolations { get; set; }
        [Ignore]
        public Report.Report Report { get; set; }

        /// <summary>
        /// Starts with a new Report and an empty violation list so neither is null; PaymentDueDate
        /// stays null.
        /// </summary>
        public Citation()
        {
            Report = new Report.Report();
            this.ReportViolations = new List<ReportViolation>();
        }
    }
}
