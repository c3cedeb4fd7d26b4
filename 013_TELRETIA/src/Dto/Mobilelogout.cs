/*
 * MobileLogout reports a logout result through nullable fields; MobileLogoutRequest carries a
 * UserId and a SessionId.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
   public class MobileLogout :IServiceDto
    {
        public bool? LogoutSuccessful { get; set; }
        public int? GroupId { get; set; }
    }

   public class MobileLogoutRequest
   {
      public int UserId { get; set; }
      public string SessionId { get; set; }
   }
}
