/*
 * Login data for a user: id, user name, password, and flags for the authenticated and locked-out
 * states.
 */
namespace TELRETIA.Portable.DTO
{
    public class UserAuthenticationDTO
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsAuthenticated { get; set; }
        public bool IsLockedOut { get; set; }
    }
}
