/*
 * Result of a report submission: success, whether a review set is required along with the
 * available sets keyed by id, an error message and the resulting report status.
 */
using System.Collections.Generic;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.Report
{
    public class SubmitReportResponse
    {
        public bool Success { get; set; }
        public bool RequiresReviewSet { get; set; }
        public IDictionary<int, string> AvailableReviewSets { get; set; }
        public string ErrorMessage { get; set; }
        public ReportStatus ReportStatus { get; set; }

        /// <summary>
        /// The defaults describe a failed, pending-lock result with no review sets, so the handler
        /// sets only what differs.
        /// </summary>
        public SubmitReportResponse()
        {
            Success = false;
            RequiresReviewSet = false;
            AvailableReviewSets = new Dictionary<int, string>();
            ReportStatus = ReportStatus.PendingLock;
        }
    }
}
