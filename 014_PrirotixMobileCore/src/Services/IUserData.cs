using Prirotix.Mobile.Core.Dto;
using Prirotix.Mobile.Core.Models;
using System;
using System.Threading.Tasks;

namespace Prirotix.Mobile.Core.Services
{
    /// <summary>
    /// The Prirotix user: login, logout, call sign and location on the server, and the single
    /// local settings row.
    /// </summary>
    public interface IUserData
    {
        bool? IsLocationTrackingEnabled { get; set; }
        int MapType { get; set; }
        DateTime LastPositionUpdateDate { get; }
        int LastPositionMaxAgeInMinutes { get; }

        Task<Response<AuthenticateResponse>> Login(string username, string password);
        Task<Response> Logout();
        Task<Response> ChangeCallSign(string callSignUpdate);
        Task<Response> SendUserLocation(double latitude, double longitude);

        void ProcessPrirotixLoginResponse(Response<AuthenticateResponse> authenticateResponse);
        PrirotixUserSettings GetUserSettingsFromSqlite();
        bool UpdateUserDataToSqlite(User user);
        void DeleteUserSettingsFromSqlite();
    }
}
