/*
 * Declares group queries and per-group, per-report-type settings; the alias pins ReportType to the
 * Common enum.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IGroupData : IBaseData
    {
        List<int> GetAllGroupIds();
        List<Group> GetAllGroups();
        /// <summary>
        /// moduleId defaults to -1 when omitted.
        /// </summary>
        List<Group> GetAllGroupsForModule(int moduleId = -1);
        /// <summary>
        /// Accepts a nullable group id.
        /// </summary>
        Group GetGroupById(int? groupId);
        string GetGroupNameById(int groupId);
        bool HasAutoNumbering(int groupId, ReportType reportType);
        bool IsOrio(ReportType reportType, int groupId);
        bool IsReviewed(ReportType reportType, int groupId);
        bool BypassWebValidationInMobile(ReportType reportType, int groupId);
    }
}
