/*
 * Wraps backup officers with a ResponseStatus. The constructor creates the list, the status and
 * its Errors list, so none of them starts null.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class DailyEventBackupOfficerListResponse : IHasResponseStatus
    {
        public DailyEventBackupOfficerListResponse()
        {
            officersResponse = new List<DailyEventBackupOfficer>();
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
        }
        public List<DailyEventBackupOfficer> officersResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
