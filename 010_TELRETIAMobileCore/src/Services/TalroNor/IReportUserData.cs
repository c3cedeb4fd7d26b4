/*
 * Declares the user and group queries that report screens need: module names, the current user and
 * login, group lists and per-group report rules. Unlike most of its sibling interfaces, it does
 * not extend IBaseData.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IReportUserData
    {
        string GetModuleName(ReportType reportType);
        string GetModuleNameByZenmerelModuleType(ZenmerelModuleType moduleType);
        User GetUser();
        /// <summary>
        /// Takes a non-nullable int here, while IUserData takes int? for the same name.
        /// </summary>
        string GetUserFullNameById(int recorder);
        /// <summary>
        /// Asynchronous, unlike the other lookups in this interface.
        /// </summary>
        Task<List<User>> GetGroupMemberUserList(int[] groupIds);
        MobileLogin GetMobileLogin();
        /// <summary>
        /// IsOrio, IsReviewed and BypassWebValidationInMobile each take a report type and a group
        /// id.
        /// </summary>
        bool IsOrio(ReportType reportType, int groupId);
        List<Group> GetAllGroupsForModule(int moduleType);
        List<Group> GetAllGroups();
        List<int> GetAllGroupIds();

        Permission GetUserRolePermission(ZenmerelModuleType moduleType, int groupId);
        bool IsReviewed(ReportType reportType, int groupId);
        bool BypassWebValidationInMobile(ReportType reportType, int groupId);
    }
}
