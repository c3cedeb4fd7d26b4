using System;
using System.Diagnostics.CodeAnalysis;
using SQLite;

namespace TELRETIA.Mobile.Core.Models
{
    /// <summary>
    /// The session information for Melberel Authorized users only
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AuthorizationInfoModel
    {
        /// <summary>
        /// Usually true if other props are set otherwise false
        /// </summary>
        public bool IsAuthorized { get; set; }

        /// <summary>
        /// The access token
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// The refresh token
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// The scope of the token
        /// </summary>
        public string Scope { get; set; }

        /// <summary>
        /// The Id token
        /// </summary>
        public string IdToken { get; set; }

        /// <summary>
        /// When does the access token expire
        /// </summary>
        public DateTime Expiration { get; set; }

        /// <summary>
        /// The SQLite ID of this entry (Mostly internal use only)
        /// </summary>
        [AutoIncrement]
        [PrimaryKey]
        public int AutoSQLiteId { get; set; }
    }
}
