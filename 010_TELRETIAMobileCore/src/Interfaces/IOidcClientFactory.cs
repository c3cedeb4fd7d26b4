/*
 * Supplies an OIDC client asynchronously, and a nullable flag saying whether that authentication
 * is enabled.
 */
using IdentityModel.OidcClient;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Interfaces
{
    public interface IOidcClientFactory
    {
        bool? IsMelberelAuthenticationEnabled
        {
            get;
        }
        Task<OidcClient> GetOidcClientAsync();
    }
}
