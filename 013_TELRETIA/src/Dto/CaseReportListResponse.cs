/*
 * Wraps a list of case reports with a ResponseStatus. The constructor creates the list, the status
 * and its Errors list, so a new response has empty lists rather than nulls.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class CaseReportListResponse : IHasResponseStatus
    {
        public CaseReportListResponse()
        {
            CaseReportResponse = new List<CaseReport>();
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
        }
        public List<CaseReport> CaseReportResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
