namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// How users sign in: AuthenticationMode "ITRAK" (user name and password) or "MELBEREL" (the
    /// identity provider the other fields describe).
    /// </summary>
    public class AuthenticationSettings
    {
        public string AuthenticationMode { get; set; }
        public string Authority { get; set; }
        public string ClientId { get; set; }
        public string RedirectUri { get; set; }
        public string PostLogoutRedirectUri { get; set; }
    }
}
