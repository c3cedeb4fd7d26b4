/*
 * Reports whether an email send succeeded; the constructor creates ResponseStatus with an empty
 * Errors list, so callers can add errors without first checking for null.
 */
using TELRETIA.Dto.Interface;
using System.Collections.Generic;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
    public class HtmlEmailListResponse : IHasResponseStatus
    {
        public HtmlEmailListResponse()
        {
            ResponseStatus = new TELRETIA.Portable.DTO.ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
        }

        public bool? DidSendSuccessfully { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
