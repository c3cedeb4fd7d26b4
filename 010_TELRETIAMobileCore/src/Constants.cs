/*
 * Holds shared constants, including the OpenID Connect discovery path and the token scope sets
 * requested for each API combination.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core
{
    [ExcludeFromCodeCoverage]
    public static class Constants
    {
        public const string SqliteEncryptionKey = "<sqlite-encryption-key>";
		  /// <summary>
		  /// The {0} placeholder takes the identity server's base address, which gives the standard
		  /// discovery document path.
		  /// </summary>
		  public static readonly string DiscoveryEndpoint = "{0}/.well-known/openid-configuration";

		    /// <summary>
		    /// The offline_access scope asks for a refresh token alongside the access token.
		    /// </summary>
		    public static readonly string[] Scopes = new string[] { "openid", "profile", "re-api", "offline_access" };
        public static readonly string[] Scopes_iTrak = new string[] { "openid", "profile", "re-api", "itrak-api", "offline_access" };
        public static readonly string[] Scopes_CleanTraQ = new string[] { "openid", "profile", "cleantraq-api", "offline_access" };
    }
}
