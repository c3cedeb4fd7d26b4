/*
 * Wraps daily events with a ResponseStatus. The constructor creates the status, its Errors list
 * and the event list, so none of them starts null.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class DailyEventListResponse : IHasResponseStatus
    {
        public DailyEventListResponse()
        {
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
            eventResponse = new List<DailyEvent>();
        }
        public List<DailyEvent> eventResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
