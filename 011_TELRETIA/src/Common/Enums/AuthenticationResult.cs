namespace TELRETIA.Common.Enums
{
    public enum AuthenticationResult
    {
        /// <summary>
        /// Zero is the default, so an unset result reads as failure.
        /// </summary>
        Failure = 0,

        Success = 1,

        /// <summary>
        /// Indicates that login name or password is incorrect
        /// </summary>
        IncorrectInformation = 2,

        /// <summary>
        /// Indicates that AD server name is not configured
        /// </summary>
        LdapServerNotConfigured = 3
    }
}
