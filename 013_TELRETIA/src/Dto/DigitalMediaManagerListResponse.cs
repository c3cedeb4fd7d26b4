/*
 * Wraps media items with a ResponseStatus. The constructor creates the status, its Errors list and
 * the item list, so none of them starts null.
 */
using TELRETIA.Portable.DTO;
using System.Collections.Generic;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{

    public class DigitalMediaManagerListResponse : IHasResponseStatus
    {
        public DigitalMediaManagerListResponse()
        {
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
            DigitalMediaManagerResponse = new List<DigitalMediaManager>();
        }
        public List<DigitalMediaManager> DigitalMediaManagerResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
