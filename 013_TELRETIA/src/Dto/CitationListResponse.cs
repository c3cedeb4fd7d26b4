/*
 * Wraps a list of citations with a ResponseStatus. The constructor creates the list, the status
 * and its Errors list, so none of them starts null.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class CitationListResponse : IHasResponseStatus
    {
        public CitationListResponse()
        {
            citationResponse = new List<Citation>();
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
        }
        public List<Citation> citationResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
