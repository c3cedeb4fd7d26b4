/*
 * Declares the case report data service. It creates new reports for a user and group, or from a
 * guard tour schedule. It reads reports from the cache and the sync tables by Guid, searches
 * online and offline with the same request type, and pulls reports from the server. Through
 * IBaseReportData it also exposes Submit for a report Guid.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO.CaseReport;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface ICaseReportData : IBaseReportData, IBaseData
    {
        Task LoadCaseReportAndData(bool loadReportDetails = true);
        CaseReport NewCaseReport(int userId, int groupId);
        Task<CaseReport> NewCaseReportFromGuardTour(int userId, int groupId, int guardTourScheduleId);
        string GetCaseReportModuleName();
        bool IsOrio(int groupId);
        bool IsReviewed(int groupId);
        bool BypassWebValidationInMobile(int groupId);
        CaseReport GetCaseReportByReferenceId(Guid referenceId);
        /// <summary>
        /// reportOpenedDate is required, while hasChanges and isInit default to false when omitted.
        /// </summary>
        Task UpdateInsertCaseReport(CaseReport caseReport, bool isOffline, System.DateTime reportOpenedDate, bool hasChanges = false, bool isInit = false);
        List<CaseReportSearchModel> SearchOfflineCaseReportsWithOptions(Dto.CaseReportRequest request);
        CaseReport RetrieveCaseReportDetailsFromSyncTables(Guid reportId);
        Task PullSingleCaseReportAndData(Guid reportId, bool shouldIgnoreDelta = false);
        /// <summary>
        /// The batch pull takes a sync key and a list of report Guids, while the single pull takes
        /// only a Guid; both default shouldIgnoreDelta to false.
        /// </summary>
        Task PullCaseReportsAndData(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false, bool loadReportDetails = true);
        bool UserCanReadCaseReport(CaseReport caseReportToCheck);
        Task<List<CaseReportSearchModel>> SearchCaseReportsWithOptions(Dto.CaseReportRequest request);
        bool IsCaseReportIssuedInError(Guid referenceId);
    }
}
