/*
 * Wraps status items with a ResponseStatus. The constructor creates the status and its Errors list
 * but leaves statusResponse null, so check it before reading.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class DBStatusListResponse : IHasResponseStatus
    {
        public DBStatusListResponse()
        {
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
        }

        public List<DBStatus> statusResponse { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
