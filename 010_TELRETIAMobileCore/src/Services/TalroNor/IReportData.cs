/*
 * Declares report data access. It provides pull operations and separate pulls for reports,
 * addresses, dates, digital media and narratives, each taking a sync key and a list of report
 * Guids. It also reads by report id and submits reports. The aliases pin ReportNarrative and
 * ReportType to their namespaces.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Report;
using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReportNarrative = TELRETIA.Portable.DTO.Report.ReportNarrative;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IReportData : IBaseData
    {
        /// <summary>
        /// All three parameters default to null; PullReportDate also accepts dateTypeList.
        /// </summary>
        PullOperation[] GetReportPullOperations(Type dependOn = null, string dependOnProperty = null, List<ReportDateType> dateTypeList = null);
        Task PullReport(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false);
        Task PullReportAddress(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false);
        Task PullReportDate(string syncKey, List<Guid> reportIdList, List<ReportDateType> dateTypeList = null, bool shouldIgnoreDelta = false);
        Task PullReportDigitalMedia(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false);
        List<ReportDigitalMedia> GetDigitalMediaByReportId(Guid reportId);
        Task PullReportNarrative(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false);
        List<ReportNarrative> GetReportNarrativesByReportId(Guid reportId);
        /// <summary>
        /// The local read takes a Guid, while the server read takes a string id and returns
        /// Dto.Report.
        /// </summary>
        Portable.DTO.Report.Report GetReportById(Guid reportId);
        Dto.Report GetReportFromServerById(string reportId);
        /// <summary>
        /// Unlike IBaseReportData.Submit, this call takes the report type explicitly.
        /// </summary>
        Task<SubmitReportResponse> SubmitReport(Guid reportId, ReportType reportType, int? reviewSet = null);
    }
}
