/*
 * Answers a group's auto-numbering question for a report type by asking the IGroupData returned by
 * DI.Get.
 */
using Common.Mobile.Core.Utilities;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TELRETIA.Dto
{
    public static class GroupExtensions
    {
        public static bool HasAutoNumbering(this Group group, TELRETIA.Common.Enums.ReportType reportType)
        {
            var groupData = DI.Get<IGroupData>();

            // A null group Id is passed on as 0.
            return groupData.HasAutoNumbering(group.Id.GetValueOrDefault(), reportType);
        }
    }
}
