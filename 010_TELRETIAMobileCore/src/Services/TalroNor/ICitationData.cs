/*
 * Declares the citation data service. Sync-table reads and pulls identify a citation by an int id,
 * while cache lookup uses a Guid reference id. The Citation alias pins that name to the Portable
 * DTO type. Offline search returns a plain list and online search returns a ResponseDTO, and both
 * take a CitationRequest.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Citation;
using Citation = TELRETIA.Portable.DTO.Citation.Citation;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface ICitationData : IBaseReportData, IBaseData
    {
        Task LoadCitationAndData(bool loadReportDetails = true);
        Citation NewCitation(int userId, int groupId);
        string GetCitationModuleName();
        bool IsOrio(int groupId);
        bool IsReviewed(int groupId);
        bool BypassWebValidationInMobile(int groupId);
        Citation GetCitationByReferenceId(System.Guid referenceId);
        Task<List<Citation>> GetOfflineCitationSearchResultsByFilters(CitationRequest request);
        Citation RetrieveCitationDetailsFromSyncTables(int citationId);
        Task PullSingleCitationAndData(int citationId, bool shouldIgnoreDelta = false);
        List<CitationPaymentFormula> GetCitationPaymentFormulasFromCacheByGroupIdForViolations(int groupId,
            List<int> violationIds);
        /// <summary>
        /// The result is nullable, so callers must handle a missing id; the input is the combined
        /// report type and reference number string that
        /// GetReferenceNumberFromReportTypeRefNumberString also takes.
        /// </summary>
        Task<int?> FindCitationId(string reportTypeAndReferenceNumber);
        string GetReferenceNumberFromReportTypeRefNumberString(string reportTypeAndReferenceNumber);
        Task<ResponseDTO<CitationSearch>> GetOnlineCitationSearchResultsByFilters(CitationRequest request);
        /// <summary>
        /// Both arguments default to null, so callers pass whichever form of the reference they
        /// hold.
        /// </summary>
        Task<bool> UserCanReadCitation(string reportTypeAndReferenceNumber = null, string referenceNumber = null);
    }
}
