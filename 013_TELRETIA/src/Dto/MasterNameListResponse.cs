/*
 * Response carrying a list of MasterName records; the constructor prepares ResponseStatus with an
 * empty Errors list, while MasterNameResponse stays null until assigned.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
   public class MasterNameListResponse :  IHasResponseStatus
   {
       public MasterNameListResponse()
       {
           ResponseStatus = new TELRETIA.Portable.DTO.ResponseStatus();
           ResponseStatus.Errors = new List<ResponseError>();
       }

       public List<MasterName> MasterNameResponse { get; set; }
       public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
   }
}
