/*
 * Defines the TalroNor user service. It covers login, logout and session start, and splits a
 * mobile login response into its module and person parts. It also looks up users, persons, groups
 * and modules, and saves position, device and safety-timer data. It extends IUserDataBase and
 * IBaseData.
 */
using Prirotix.Mobile.Core.Services;
using TELRETIA.Common.Enums;
using TELRETIA.Core.Authorization;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO;
using Shiny;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IUserData : IUserDataBase, IBaseData
    {
        /// <summary>
        /// Takes params, so callers may pass any number of group ids, including none.
        /// </summary>
        Task<List<User>> GetGroupMemberUserList(params int[] groupIds);
        MobileLogin GetMobileLogin();
        string GetModuleName(ReportType reportType);
        string GetModuleNameByZenmerelModuleType(ZenmerelModuleType moduleType);
        IEnumerable<Module> GetModules();
        Person GetPerson();
        Person GetPersonByUserId(int? userId);
        User GetUser();
        void EnsureTablesAreMigrated();

        /// <summary>
        /// Returns a ResponseDTO wrapper, while the cache variant below returns the User directly.
        /// </summary>
        ResponseDTO<User> GetUserById(int? userId);
        User GetUserByIdFromCache(int? userId);

        /// <summary>
        /// Both id lookups above and this one accept a null userId by type.
        /// </summary>
        string GetUserFullNameById(int? userId);
        /// <summary>
        /// Takes the groups and memberships together and reports the result as a bool.
        /// </summary>
        bool InitializeGroupTables(List<Group> groups, List<TELRETIA.Dto.GroupMember> groupMemberships);
        Task<ResponseDTO<MobileLogin>> LoginAsync(string userName, string userPassword, string baseUri, bool isEncrypted = false);
        /// <summary>
        /// Only the first two flags are required; isServerUnavailable and isManualLogout default to
        /// false, and isAuthenticated to true.
        /// </summary>
        Task<bool> LogoutAsync(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode, bool isServerUnavailable = false, bool isAuthenticated = true, bool isManualLogout = false);
        /// <summary>
        /// ProcessMobileLoginResponseModules and ProcessMobileLoginResponsePerson handle the module
        /// list and person parts of a login separately.
        /// </summary>
        Task<bool> ProcessMobileLoginResponse(ResponseDTO<MobileLogin> MLR);
        void ProcessMobileLoginResponseModules(List<Module> modules);
        void ProcessMobileLoginResponsePerson(Person person);
        /// <summary>
        /// Takes the same two connection flags that LogoutAsync requires.
        /// </summary>
        bool IsUnableToPing(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode);
        Task<bool> SaveMobileSafetyCheckOfficerTimer(int userId);
        List<KeyValuePair<int, string>> GetGroupMemberOfficerIdAndNameListByUserPermissions(int userId, int groupId);
        /// <summary>
        /// Saves the position together with its accuracy.
        /// </summary>
        Task<bool> SaveUserPositionAsync(Position position, double accuracy);
        /// <summary>
        /// The device id and token are strings, and the user id is nullable.
        /// </summary>
        Task<bool> SaveUserMobileDeviceAsync(string deviceId, string firebaseToken, int? userId);
        AuthorizationInfoModel GetCurrentAuthorizationInfo();
        void ProcessMelberelLoginResponse(AuthorizationInfoModel authInfo);
        /// <summary>
        /// Returns the same wrapped MobileLogin type as LoginAsync.
        /// </summary>
        Task<ResponseDTO<MobileLogin>> StartMobileSessionAsync();
    }
}
