/*
 * Wraps dispositions with a ResponseStatus. The constructor creates the list, the status and its
 * Errors list, so none of them starts null.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class DispositionListResponse : IHasResponseStatus
    {
        public DispositionListResponse()
        {
           dispositionsResponse = new List<Disposition>();
           ResponseStatus = new ResponseStatus();
           ResponseStatus.Errors = new List<ResponseError>();
        }
        public List<Disposition> dispositionsResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
