/*
 * Response carrying a list of reports together with a status.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
    public class ReportListResponse : IHasResponseStatus
    {
        public ReportListResponse()
        {
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
            // The report list starts empty rather than null, so callers can iterate over it or add
            // to it without a null check.
            reportResponse = new List<Report>();
        }

        public List<Report> reportResponse { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
