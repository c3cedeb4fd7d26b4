/*
 * Declares access to sub-report types for each report type and group. Types can be set from an id
 * list, read from the cache by id, loaded asynchronously or replaced by a default built from a
 * name.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface ISubReportTypeData : IBaseData
    {
        /// <summary>
        /// The id list applies to one report type within one group.
        /// </summary>
        void SetSubReportTypes(List<int> subReportTypeIdList, int reportTypeId, int groupId);

        /// <summary>
        /// Reads from the cache, so it depends on data set or loaded earlier.
        /// </summary>
        GroupReportSubReportType GetSubReportTypeByIdFromCache(int subReportTypeId, int reportTypeId, int groupId);
        GroupReportSubReportType DefaultSubReportType(string name);
        Task LoadSubReportTypesData();
        /// <summary>
        /// Visibility is decided per sub-report type, report type and group.
        /// </summary>
        bool IsSubReportVisible(SubReportType subReportTypeId, ReportType reportType, int groupId);
    }
}
