using SQLite;
using System;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Authentication configuration stored in SQLite. Id is assigned by AutoIncrement, so leave it
    /// at 0 on insert.
    /// </summary>
    public class AuthenticationSettingsModel
    {
        /// <summary>
        /// Known values for AuthenticationMode. The comparison is an exact string match, so case
        /// matters.
        /// </summary>
        public const string MELBEREL = "MELBEREL";
        public const string DB = "DB";
        public const string ITRAK = "ITRAK";

        /// <summary>
        /// The primary identifier for the instance
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public Int32 Id { get; set; }

        /// <summary>
        /// Authentication mode
        /// </summary>
        public String AuthenticationMode { get; set; }

        /// <summary>
        /// url to the security/oauth provider
        /// </summary>
        public String Authority { get; set; }

        /// <summary>
        /// clientId to the security/oauth provider
        /// </summary>
        public String ClientId { get; set; }

        /// <summary>
        /// client secret to the security/oauth provider
        /// </summary>
        public String ClientSecret { get; set; }

        /// <summary>
        /// Redirect uri to service
        /// </summary>
        public String RedirectUri { get; set; }

        /// <summary>
        /// Post logout redirect uri to service
        /// </summary>
        public String PostLogoutRedirectUri { get; set; }

        /// <summary>
        /// Authentication Token to the plateform
        /// </summary>
        public String RequestTokenKey { get; set; }
    }
}
