/*
 * Gathers the report-related pulls and lookups: reports and their addresses, dates, media and
 * narratives, plus contacts, vehicles and properties. Each area pairs a method that builds
 * PullOperation arrays with Pull methods that fetch by sync key and report ids. LoadReportData and
 * SubmitReport sit alongside these.
 */
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO.Report;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IReportMiscData : IBaseData
    {
        /// <summary>
        /// All three parameters default to null, so a bare call passes no dependency and no date
        /// type list.
        /// </summary>
        PullOperation[] GetReportPullOperations(Type dependOn = null, string dependOnProperty = null, List<ReportDateType> dateTypeList = null);
        /// <summary>
        /// Each Pull method below takes a sync key and a list of report Guids, and
        /// shouldIgnoreDelta defaults to false.
        /// </summary>
        Task PullReport(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false);
        Task PullReportAddress(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false);
        /// <summary>
        /// Differs from its siblings only by the extra list of report date types.
        /// </summary>
        Task PullReportDate(string syncKey, List<Guid> reportIds, List<ReportDateType> reportDateTypes, bool shouldIgnoreDelta = false);
        Task PullReportDigitalMedia(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false);
        Task PullReportNarrative(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false);
        /// <summary>
        /// reviewSet is nullable and defaults to null.
        /// </summary>
        Task<SubmitReportResponse> SubmitReport(Guid reportId, ReportType reportType, int? reviewSet = null);
        /// <summary>
        /// Takes the report id as a string, while the pulls take Guid lists.
        /// </summary>
        TELRETIA.Dto.Report GetReportFromServerById(string reportId);

        PullOperation[] GetContactPullOperations(Type dependOn = null, string dependOnProperty = null);
        /// <summary>
        /// Contacts are pulled by report ids, the same way as reports.
        /// </summary>
        Task PullContact(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false);
        TELRETIA.Portable.DTO.Contact.Contact GetContactById(int ownerId);
        /// <summary>
        /// shouldIgnoreDelta has no default here, so every caller must choose it.
        /// </summary>
        Task PullContactById(string syncKey, int ownerId, bool shouldIgnoreDelta);

        PullOperation[] GetVehiclePullOperations(Type dependOn = null, string dependOnProperty = null);
        Task PullVehicle(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false);

        /// <summary>
        /// Takes four independent flags, one per report area.
        /// </summary>
        Task LoadReportData(bool hasCaseReport, bool hasCitation, bool hasBolo, bool hasPassDownLog);

        PullOperation[] GetPropertyPullOperations(Type dependOn = null, string dependOnProperty = null);

        Task PullProperty(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false);
    }
}
