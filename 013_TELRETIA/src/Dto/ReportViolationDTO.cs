/*
 * A violation recorded against a report, citing a statute with FineAmount and NewFineAmount, plus
 * single and list response wrappers that each carry a ResponseStatus.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class ReportViolation
    {
        public bool? IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public string ReportId { get; set; }
        public int? StatuteId { get; set; }
        public decimal? FineAmount { get; set; }
        /// <summary>
        /// Id is a plain int and defaults to 0, while the other fields are nullable.
        /// </summary>
        public int Id { get; set; }
        public decimal? NewFineAmount { get; set; }
    }

    /// <summary>
    /// Neither wrapper here has a constructor, so Result and ResponseStatus both start null and
    /// callers must create them.
    /// </summary>
    public class ReportViolationListResponse : IHasResponseStatus
    {
        public System.Collections.Generic.List<ReportViolation> Result { get; set; }
        public Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }

    public class ReportViolationResponse : IHasResponseStatus
    {
        public ReportViolation Result { get; set; }
        public Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
