/*
 * Defines the TalroNor server client for logging in and out. It adds these calls to
 * IDataClientBase and to the data sync authentication provider it also implements.
 */
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using Prirotix.Mobile.Core.Services;
using TELRETIA.Mobile.Core.Enums;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Portable.DTO;
using System.Threading;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor.DataManagement
{
    public interface IDataClient : Core.Services.DataManagement.IDataClientBase, IDataSyncAuthenticationProvider
    {
        /// <summary>
        /// Read-only, so callers can check the flag but never set it through this interface.
        /// </summary>
        bool HasEnhancedSyncFilters { get; }
        /// <summary>
        /// Login is asynchronous and can be cancelled; isEncrypted defaults to false and the token
        /// to none.
        /// </summary>
        Task<TELRETIA.Portable.DTO.ResponseDTO<TELRETIA.Dto.MobileLogin>> LoginAsync(string userName, string userPassword, string baseUri, bool isEncrypted = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Logout is synchronous and is keyed by session id and user id rather than by credentials.
        /// </summary>
        TELRETIA.Portable.DTO.ResponseDTO<TELRETIA.Dto.MobileLogout> Logout(string sessionId, int userId);
    }
}
