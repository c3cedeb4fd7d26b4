/*
 * Models a citation as the SQLite table OldCitation, keyed on a nullable Id. Through its
 * interfaces it also serves as a service DTO and as an offline table. Fines, due dates and flags
 * are columns. Address, violations, vehicles, entities, narratives and payment formulas are
 * [Ignore]d and stay in memory only. The constructor creates the address and most lists, but
 * ReportViolations and Narrative start null.
 */
using TELRETIA.Dto.Interface;
using SQLite;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Dto
{
    [Table("OldCitation")]
    public class Citation : IServiceDto, IOfflineTable
    {
        public Citation()
        {
            ReportAddress = new ReportAddress();
            CitationViolationTypeIds = new List<int>();
            vehicles = new List<Vehicle>();
            entities = new List<Entity>();
            NarrativeVersionList = new List<ReportNarrative>();
            CitationPaymentFormulas = new List<CitationPaymentFormula>();
        }

        public int? GroupId { get; set; }

        public bool? IsInactive { get; set; }

        public string RecordDate { get; set; }

        public int? Recorder { get; set; }

        /// <summary>
        /// Nullable primary key, so a citation built with new has no Id until one is assigned.
        /// </summary>
        [PrimaryKey]
        public int? Id { get; set; }

        public string ReportId { get; set; }
        public int? IssuingOfficerId { get; set; }
        public int? StatuteId { get; set; }
        public bool? IsWarning { get; set; }
        /// <summary>
        /// FineAmount, NewFineAmount and InitialLetterFineAmount are separate nullable decimals,
        /// and nothing here derives one from another.
        /// </summary>
        public decimal? FineAmount { get; set; }
        public bool? IsPaid { get; set; }
        public bool? IsCancelled { get; set; }
        public string PermitNumber { get; set; }
        public bool? IsCourtAppearance { get; set; }
        public int? CitationTypeId { get; set; }
        public bool? IsExported { get; set; }

        public bool? NoticeLetterPrinted { get; set; }
        public string NoticeLetterPrintedDate { get; set; }
        /// <summary>
        /// Due and notice dates are held as strings, not DateTime.
        /// </summary>
        public string OriginalDueDate { get; set; }
        public string NewDueDate { get; set; }
        public string FinalNoticeDate { get; set; }
        public decimal? NewFineAmount { get; set; }
        public decimal? InitialLetterFineAmount { get; set; }
        public int? DispositionId { get; set; }
        public string MobileNote { get; set; }

        public string PaymentDueDate { get; set; }

        [Ignore]
        public List<CitationPaymentFormula> CitationPaymentFormulas { get; set; }

        [Ignore]
        public ReportAddress ReportAddress { get; set; }

        /// <summary>
        /// The constructor does not create ReportViolations, so check it for null before adding to
        /// it.
        /// </summary>
        [Ignore]
        public List<ReportViolation> ReportViolations { get; set; }

        [Ignore]
        public List<Vehicle> vehicles { get; set; }

        [Ignore]
        public List<Entity> entities { get; set; }

        [Ignore]
        public ReportNarrative Narrative { get; set; }

        /// <summary>
        /// CitationViolationTypeIds starts as an empty list, and this class keeps no link between
        /// it and ReportViolations.
        /// </summary>
        [Ignore]
        public List<int> CitationViolationTypeIds { get; set; }

        [Ignore]
        public List<ReportNarrative> NarrativeVersionList { get; set; }
    }
}
