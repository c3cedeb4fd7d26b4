namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Credentials stored with each queued upload, read and renewed through
    /// IDataSyncAuthenticationProvider.
    /// </summary>
    public class DataSyncAuthenticationInfo
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }
}
