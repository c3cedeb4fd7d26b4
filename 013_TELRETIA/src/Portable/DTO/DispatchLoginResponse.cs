using System;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// a login response.
    /// </summary>
    public class DispatchLoginResponse
    {
        /// <summary>
        /// Gets or sets the UserId.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the PasswordSalt.
        /// </summary>
        public String PasswordSalt { get; set; }

        /// <summary>
        /// Gets or sets the PasswordHash.
        /// </summary>
        public String PasswordHash { get; set; }

        /// <summary>
        /// error messages to user or technical support.
        /// </summary>
        public String ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets whether the used is locked since logging.
        /// </summary>
        public Boolean IsUserLocked { get; set; }

        /// <summary>
        /// Gets or sets whether the user has an expired password.
        /// </summary>
        public Boolean IsPasswordExpired { get; set; }

        /// <summary>
        /// Gets or sets whether the user will need to change its password.
        /// </summary>
        public Boolean IsChangePassword { get; set; }
        
        /// <summary>
        /// Gets or sets a flag indicating whether enterprise password rules needs to be enforced
        /// when changing password.
        /// </summary>
        public bool EnforceEnterprisePasswordRules { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether password attempts are enabled for the current application
        /// </summary>
        public bool PasswordAttemptsEnabled { get; set; }
    }
}
