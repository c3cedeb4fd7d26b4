/*
 * Presents one IReportUserData surface over three stores. User and module-name lookups go to
 * IUserData, group lists and per-group flags go to IGroupData, and role permissions go to
 * IUserPermissionData. Every member passes its arguments on unchanged and returns the store's
 * result, so any caching, offline behavior or error handling comes from the injected stores.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class ReportUserData : IReportUserData
    {
        private readonly IUserData _userData;
        private readonly IGroupData _groupData;
        private readonly IUserPermissionData _userPermissionData;

        /// <summary>
        /// A null store is kept as given and fails only when a member that forwards to it is
        /// called.
        /// </summary>
        public ReportUserData(IUserData userData, IGroupData groupData, IUserPermissionData userPermissionData)
        {
            _userData = userData;
            _groupData = groupData;
            _userPermissionData = userPermissionData;
        }

        public string GetModuleNameByZenmerelModuleType(ZenmerelModuleType moduleType) => _userData.GetModuleNameByZenmerelModuleType(moduleType);

        public string GetModuleName(ReportType reportType) => _userData.GetModuleName(reportType);

        public User GetUser() => _userData.GetUser();

        public string GetUserFullNameById(int recorder) => _userData.GetUserFullNameById(recorder);

        /// <summary>
        /// Awaits the user store's task and returns its list as is, without filtering or copying
        /// here.
        /// </summary>
        public async Task<List<User>> GetGroupMemberUserList(int[] groupIds) => await _userData.GetGroupMemberUserList(groupIds);

        public MobileLogin GetMobileLogin() => _userData.GetMobileLogin();

        /// <summary>
        /// IsOrio, IsReviewed and BypassWebValidationInMobile are all per report type and group,
        /// and all are answered by IGroupData.
        /// </summary>
        public bool IsOrio(ReportType reportType, int groupId) => _groupData.IsOrio(reportType, groupId);

        public List<Group> GetAllGroupsForModule(int moduleType) => _groupData.GetAllGroupsForModule(moduleType);

        public List<Group> GetAllGroups() => _groupData.GetAllGroups();

        public List<int> GetAllGroupIds() => _groupData.GetAllGroupIds();

        public Permission GetUserRolePermission(ZenmerelModuleType moduleType, int groupId) => _userPermissionData.GetUserRolePermission(moduleType, groupId);

        public bool IsReviewed(ReportType reportType, int groupId) => _groupData.IsReviewed(reportType, groupId);

        public bool BypassWebValidationInMobile(ReportType reportType, int groupId) => _groupData.BypassWebValidationInMobile(reportType, groupId);
    }
}
