using System;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// a login request.
    /// </summary>
    public class DispatchLoginRequest
    {
        /// <summary>
        /// Gets or sets username.
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// Gets or sets password.
        /// </summary>
        public String Password { get; set; }
    }
}
