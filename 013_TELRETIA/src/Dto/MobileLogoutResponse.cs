/*
 * Wraps the logout result; the constructor creates a MobileLogout with GroupId set to -1 and
 * LogoutSuccessful left null, plus a new ResponseStatus.
 */
using TELRETIA.Dto.Interface;


namespace TELRETIA.Dto
{
  public class MobileLogoutResponse : IHasResponseStatus
    {
      public MobileLogoutResponse()
      {
         logoutResponse = new MobileLogout();
         logoutResponse.GroupId = -1;
        ResponseStatus = new TELRETIA.Portable.DTO.ResponseStatus();
      }
      public MobileLogout logoutResponse { get; set; }
      public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
