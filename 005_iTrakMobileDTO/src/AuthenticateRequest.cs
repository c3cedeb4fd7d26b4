/*
 * Carries the user name, password and domain of a login attempt.
 */
namespace iTrak.Mobile.DTO
{
    public class AuthenticateRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
    }
}
