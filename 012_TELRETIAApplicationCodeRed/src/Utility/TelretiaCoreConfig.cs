namespace TELRETIA.Application.Utility
{
    /// <summary>
    /// The CodeRed account configured for the application; when handed to CodeRedClient it
    /// overrides the credentials and base URL given to PerformLogin.
    /// </summary>
    public class TelretiaCoreConfig
    {
        public string CodeRedUsername { get; set; }
        public string CodeRedPassword { get; set; }
        public string CodeRedUrl { get; set; }
    }
}
