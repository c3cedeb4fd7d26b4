namespace TELRETIA.Common.Authorization
{
    /// <summary>
    /// Provides authorization keys
    /// </summary>
    public static class Keys
    {
        /// <summary>
        /// Authentication data key
        /// </summary>
        public const string AUTHENTICATION_DATA_KEY = "<AUTHENTICATION_DATA_KEY>";

        /// <summary>
        /// Request token key
        /// </summary>
        public const string REQUEST_TOKEN_KEY = "<REQUEST_TOKEN_KEY>";
    }
}
