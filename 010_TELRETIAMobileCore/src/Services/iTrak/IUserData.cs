/*
 * Defines the iTrak user service. It covers login, including a separate guard tour login against a
 * report server URL, and logout with a LoggedOut event. It also handles session start,
 * authentication response processing, and user, department and settings lookups. Every login and
 * session method is asynchronous.
 */
using Prirotix.Mobile.Core.Services;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO;
using System.Threading.Tasks;
using System;
using iTrak.Mobile.DTO;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IUserData : IUserDataBase, IBaseData
    {
        /// <summary>
        /// Subscribers receive a plain EventHandler notification.
        /// </summary>
        event EventHandler LoggedOut;

        Task LoadUserData();

        Department GetDepartment();
        ITrakUser GetUser();
        /// <summary>
        /// Returns the TELRETIA Dto user, alongside the ITrakUser above.
        /// </summary>
        TELRETIA.Dto.User GetTelretiaUser();

        UserSettings GetUserSettings();

        GuardTourSettings GetGuardTourSettings();

        /// <summary>
        /// Returns the iTrak response type, while the guard tour login returns a ResponseDTO.
        /// </summary>
        Task<Response<AuthenticateResponse>> Login(AuthenticateRequest authenticateRequest);
        /// <summary>
        /// Logs in to guard tour on the report server at telretiaUrl, using the same authenticate
        /// request.
        /// </summary>
        Task<ResponseDTO<TELRETIA.Dto.MobileLogin>> LoginGuardTourAsync(AuthenticateRequest authenticateRequest, string telretiaUrl);

        /// <summary>
        /// Only the two connection flags are required; isServerUnavailable defaults to false and
        /// isAuthenticated to true.
        /// </summary>
        Task<bool> LogoutAsync(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode, bool isServerUnavailable = false, bool isAuthenticated = true);

        /// <summary>
        /// The guard tour response is optional and defaults to null.
        /// </summary>
        Task ProcessAuthenticateResponse(Response<AuthenticateResponse> authenticateResponse, ResponseDTO<TELRETIA.Dto.MobileLogin> guardTourAuthenticateResponse = null);
        AuthorizationInfoModel GetCurrentAuthorizationInfo();
        void ProcessMelberelLoginResponse(AuthorizationInfoModel authInfo);
        Task<Response<AuthenticateResponse>> StartSessionAsync();
        /// <summary>
        /// Needs the report server URL, like LoginGuardTourAsync.
        /// </summary>
        Task<ResponseDTO<TELRETIA.Dto.MobileLogin>> StartGuardTourSessionAsync(string telretiaUrl);

        void EnsureTablesAreMigrated();
        bool IsUnableToPing(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode);
        /// <summary>
        /// The user id is a string here.
        /// </summary>
        Task SaveMobileDeviceInfoAsync(string deviceId, string firebaseToken, string userId);
    }
}
