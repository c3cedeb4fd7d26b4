/*
 * Defines the iTrak server client for login, logout and URL validation, on top of IDataClientBase
 * and the data sync authentication provider.
 */
using iTrak.Mobile.DTO;
using Melberel.DataSync.Client;
using TELRETIA.Mobile.Core.Services.DataManagement;
using System.Threading;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak.DataManagement
{
    public interface IDataClient : Core.Services.DataManagement.IDataClientBase, IDataSyncAuthenticationProvider
    {
        /// <summary>
        /// Takes a single request object and returns a wrapped AuthenticateResponse.
        /// </summary>
        Task<Response<AuthenticateResponse>> LoginAsync(AuthenticateRequest authenticateRequest);
        Task<bool> LogoutAsync();
        /// <summary>
        /// Only URL validation accepts a cancellation token, which defaults to none.
        /// </summary>
        Task<bool> ValidateURLAsync(string url, CancellationToken cancellationToken = default(CancellationToken));
    }
}
