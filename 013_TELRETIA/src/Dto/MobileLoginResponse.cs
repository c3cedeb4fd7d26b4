/*
 * Wraps a MobileLogin result with a ResponseStatus; nothing creates either of them by default.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class MobileLoginResponse : IHasResponseStatus
    {
      public MobileLogin loginResponse{ get; set; }

      public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
