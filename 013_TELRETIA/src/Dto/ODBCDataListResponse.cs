/*
 * Response listing ODBCData items; the constructor creates ResponseStatus with an empty Errors
 * list, while ODBCDataResponse stays null until it is assigned.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;
namespace TELRETIA.Dto
{
    public class ODBCDataListResponse : IHasResponseStatus
    {
        public ODBCDataListResponse()
        {
            ResponseStatus = new TELRETIA.Portable.DTO.ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
        }
        public List<ODBCData> ODBCDataResponse { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
