/*
 * Keeps case reports in a local offline-sync cache and moves them between that cache and the
 * server. A report is built in memory, then written piecewise into separate tables: Report first,
 * then CaseReport, incidents, address, narrative and dates, all keyed by the report's ReportId.
 * Reading reassembles the same tables. Sync goes through the base class's Sync into
 * ExecuteSyncAsync, which pushes local changes, requests field definitions, then pulls case
 * reports and their dependent records either in one batch or as separate concurrent pulls. When
 * IsOrio holds for the report's group, saving also writes a DailyEvent describing the work.
 * Searches run against the server API or as hand-built SQL over the local database; both keep only
 * reports the user may read by group permission or as recorder, and the offline search also
 * applies confidentiality.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.CaseReport;
using TELRETIA.Portable.DTO.Contact;
using TELRETIA.Portable.DTO.DailyEvent;
using TELRETIA.Portable.DTO.Report;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using ServiceStack;
using Report = TELRETIA.Portable.DTO.Report.Report;
using ReportAddress = TELRETIA.Portable.DTO.Report.ReportAddress;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using ReportDate = TELRETIA.Portable.DTO.Report.ReportDate;
using ReportIncident = TELRETIA.Portable.DTO.Report.ReportIncident;
using ReportNarrative = TELRETIA.Portable.DTO.Report.ReportNarrative;
using ReportType = TELRETIA.Common.Enums.ReportType;
using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class CaseReportData : BaseData, ICaseReportData
    {
        #region Static

        public const string FEATURE_PAGING = "Paging";
        /// <summary>
        /// Static, so one sync state is shared by every instance; LoadCaseReportAndData hands its
        /// getter and setter to the base Sync.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        #endregion Static

        #region Fields

        private readonly IReportMiscData _reportMiscData;
        private readonly IReportUserData _reportUserData;
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IFieldDefFieldData _fieldDefData;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IDictionaryData _dictionaryData;
        private readonly IIncidentTypeData _incidentTypeData;
        /// <summary>
        /// Relative route passed to the data client's GetAsync for the online case report search.
        /// </summary>
        private const string CaseReportGroupUrl = "/api/casereport/";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Service for CaseReport data access
        /// </summary>
        public CaseReportData(IDataClient dataClient, ICacheManager cacheManager, IFieldDefFieldData fieldDefData, IAuthenticationManager authenticationManager, IReportMiscData reportMiscData, IReportUserData reportUserData, IDictionaryData dictionaryData, IIncidentTypeData incidentTypeData)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _fieldDefData = fieldDefData;
            _authenticationManager = authenticationManager;
            _reportMiscData = reportMiscData;
            _reportUserData = reportUserData;

            _dictionaryData = dictionaryData;
            _incidentTypeData = incidentTypeData;
        }

        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Submission is delegated to the shared report service with the report type fixed to
        /// CaseReport; reviewSet is passed through unchanged, null included.
        /// </summary>
        public async Task<SubmitReportResponse> Submit(Guid reportId, int? reviewSet = null)
        {
            var response = await _reportMiscData.SubmitReport(reportId, ReportType.CaseReport, reviewSet);
            return response;
        }

        /// <summary>
        /// These four members only forward to the report user service with ReportType.CaseReport,
        /// so their answers come entirely from that service.
        /// </summary>
        public string GetCaseReportModuleName()
        {
            return _reportUserData.GetModuleName(ReportType.CaseReport);
        }

        public bool IsOrio(int groupId)
        {
            return _reportUserData.IsOrio(ReportType.CaseReport, groupId);
        }

        public bool IsReviewed(int groupId)
        {
            return _reportUserData.IsReviewed(ReportType.CaseReport, groupId);
        }

        public bool BypassWebValidationInMobile(int groupId)
        {
            return _reportUserData.BypassWebValidationInMobile(ReportType.CaseReport, groupId);
        }

        /// <summary>
        /// Builds an unsaved case report in memory; nothing is written until
        /// UpdateInsertCaseReport. The record dates and the DateReported entry all take the local
        /// DateTime.Now, the status starts as InProgress, and OfflineMobileNumber comes from
        /// ReportData.OfflineNumber.
        /// </summary>
        public CaseReport NewCaseReport(int userId, int groupId)
        {
            var caseReport = new CaseReport
            {
                IsInactive = false,
                Recorder = userId,
                RecordDate = DateTime.Now,
                Report = new Report
                {
                    ReportTypeId = (int)ReportType.CaseReport,
                    GroupId = groupId,
                    RecordDate = DateTime.Now,
                    OfflineMobileNumber = ReportData.OfflineNumber,
                    DateReported = new ReportDate
                    {
                        Date = DateTime.Now,
                        DateTypeId = ReportDateType.DateReported,
                    },
                    Status = TELRETIA.Common.Enums.ReportStatus.InProgress,
                }
            };

            return caseReport;
        }

        /// <summary>
        /// Create new CaseReport from guardTourSchedule afterward use the object like create CaseReport
        /// </summary>
        public async Task<CaseReport> NewCaseReportFromGuardTour(int userId, int groupId, int guardTourScheduleId)
        {
            var caseReport = NewCaseReport(userId, groupId);
            // The schedule id rides on the Report row, so it is saved with the first write below.
            caseReport.Report.GuardTourScheduleId = guardTourScheduleId;
            // Saved with isOffline false, so the save also runs a full LoadCaseReportAndData sync
            // before returning.
            await UpdateInsertCaseReport(caseReport, false, DateTime.Now);

            // Re-reading by ReferenceId returns the stored rows reassembled from the cache tables
            // rather than the in-memory object built above.
            return GetCaseReportByReferenceId(caseReport.ReferenceId);
        }

        public async Task UpdateInsertCaseReport(CaseReport caseReport, bool isOffline, DateTime reportOpenedDate, bool hasChanges = false, bool isInit = false)
        {
            var report = caseReport.Report;

            //Save Report
            var reportTable = _cacheManager.GetOfflineSyncTable<Report>();
            // Report is written first because every child row below is keyed by report.ReportId,
            // which is read only after this save.
            await reportTable.InsertOrUpdateAsync(report);

            //we need to sync the caseReport.ReportId with report.ReportId
            caseReport.ReportId = report.ReportId;

            //Save CaseReport
            var caseReportTable = _cacheManager.GetOfflineSyncTable<CaseReport>();
            // The CaseReport row is saved only after its ReportId has been copied from the saved
            // Report.
            await caseReportTable.InsertOrUpdateAsync(caseReport);

            //Save ReportIncident(s)
            var reportIncidentsTable = _cacheManager.GetOfflineSyncTable<ReportIncident>();
            foreach (var incident in caseReport.ReportIncidents)
            {
                // Each incident is stamped with this report's id before its own save, whatever id
                // it carried.
                incident.ReportId = report.ReportId;

                await reportIncidentsTable.InsertOrUpdateAsync(incident);
            }

            //Save ReportAddress
            var reportAddress = caseReport.Report.ReportAddress;
            // ReportAddress is saved only when the Report carries one.
            if (reportAddress != null)
            {
                reportAddress.ReportId = report.ReportId;
                var reportAddressTable = _cacheManager.GetOfflineSyncTable<ReportAddress>();
                await reportAddressTable.InsertOrUpdateAsync(reportAddress);
            }

            //Save ReportNarrative
            var narrative = caseReport.Report.Narrative;

            // Like the address, the narrative row is written only when the Report carries one,
            // after taking the report's id.
            if (narrative != null)
            {
                narrative.ReportId = report.ReportId;
                var narrativeTable = _cacheManager.GetOfflineSyncTable<ReportNarrative>();
                await narrativeTable.InsertOrUpdateAsync(narrative);
            }

            //Save date_reported, date_occured, end_date
            var updateReportDatesTasks = new List<Task>
            {
                UpdateInsertReportDate(caseReport.Report.DateReported?.Date ?? caseReport.RecordDate, report.ReportId, ReportDateType.DateReported, caseReport.RecordDate),
                UpdateInsertReportDate(caseReport.Report.OccurredDate?.Date, report.ReportId, ReportDateType.OccurredDate, caseReport.RecordDate),
                UpdateInsertReportDate(caseReport.Report.OccurredEndDate?.Date, report.ReportId, ReportDateType.IncidentOccurredBefore, caseReport.RecordDate)
            };
            // The three date writes run concurrently, each handling a different date type.
            // DateReported falls back to RecordDate and so always has a value, while a missing
            // occurred or end date deactivates or skips its row as UpdateInsertReportDate decides.
            await Task.WhenAll(updateReportDatesTasks);

            // Online saves run LoadCaseReportAndData, the same sync used elsewhere, before the
            // daily event step re-reads the case report.
            if (!isOffline)
            {
                await LoadCaseReportAndData();
            }

            // A Report without a GroupId is checked as group -1. The case report is re-read from
            // the cache so the daily event is built from the stored incidents and address, not
            // from the caller's object.
            if (IsOrio(caseReport.Report.GroupId ?? -1))
            {
                var updatedCaseReport = GetCaseReportByReferenceId(caseReport.ReferenceId);
                await InsertOrUpdateOrioDailyEvent(updatedCaseReport, isOffline, reportOpenedDate, hasChanges);
            }
        }

        /// <summary>
        /// loadReportDetails travels as Sync's state argument and comes back in ExecuteSyncAsync as
        /// the state object.
        /// </summary>
        public Task LoadCaseReportAndData(bool loadReportDetails = true)
        {
            return Sync(() => CacheStatus, p => CacheStatus = p, _authenticationManager, loadReportDetails);
        }

        /// <summary>
        /// Rebuilds the object graph from the separate cache tables; returns null when no
        /// CaseReport row has the ReferenceId. If the Report row is missing, Report stays null and
        /// no address, dates or narrative are attached. Each date field takes the first row of its
        /// date type, whatever its IsInactive flag.
        /// </summary>
        public CaseReport GetCaseReportByReferenceId(Guid referenceId)
        {
            var caseReport = _cacheManager.GetOfflineSyncTable<Portable.DTO.CaseReport.CaseReport>().FirstOrDefault(p => p.ReferenceId == referenceId);
            if (caseReport != null)
            {
                caseReport.ReportIncidents = _cacheManager.GetOfflineSyncTable<ReportIncident>().Where(p => p.ReportId == caseReport.ReportId).ToList();

                caseReport.Report = _cacheManager.GetOfflineSyncTable<Report>().FirstOrDefault(p => p.ReportId == caseReport.ReportId);

                if (caseReport.Report != null)
                {
                    caseReport.Report.ReportAddress = _cacheManager.GetOfflineSyncTable<ReportAddress>().FirstOrDefault(p => p.ReportId == caseReport.ReportId);
                    caseReport.Report.DateReported = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == caseReport.ReportId && p.DateTypeId == ReportDateType.DateReported);
                    caseReport.Report.OccurredDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == caseReport.ReportId && p.DateTypeId == ReportDateType.OccurredDate);
                    caseReport.Report.OccurredEndDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == caseReport.ReportId && p.DateTypeId == ReportDateType.IncidentOccurredBefore);
                    caseReport.Report.Narrative = _cacheManager.GetOfflineSyncTable<ReportNarrative>().FirstOrDefault(p => p.ReportId == caseReport.ReportId);
                }
            }

            return caseReport;
        }
		
		/// <summary>
		/// True only when at least one of the report's incidents maps to an incident type named
		/// exactly ISSUED IN ERROR, compared case-sensitively. A report missing from the cache
		/// gives false.
		/// </summary>
		public bool IsCaseReportIssuedInError(Guid referenceId)
        {
            var caseReport = _cacheManager.GetOfflineSyncTable<TELRETIA.Portable.DTO.CaseReport.CaseReport>().FirstOrDefault(p => p.ReferenceId == referenceId);
            if (caseReport != null)
            {
                var result = new List<string>();
                // Each incident's type is resolved through the incident type service, one lookup
                // per incident.
                result = _cacheManager.GetOfflineSyncTable<ReportIncident>().Where(p => p.ReportId == caseReport.ReportId).Select(x => _incidentTypeData.GetHIncidentTypeById(x.IncidentTypeId).Name).ToList();
                return result.Any(x => x == "ISSUED IN ERROR");
            }
            return false;
        }
        #endregion Public Methods
        #region Private Methods
        /// <summary>
        /// Keeps one ReportDate row per report and date type in step with a nullable value. No row
        /// and null does nothing; a row and null marks the row inactive without deleting it; no row
        /// and a value inserts a row stamped with recordDate; a row and a value overwrites the date
        /// and reactivates it. For example, clearing an occurred date and setting it again later
        /// reuses the same row with its first RecordDate.
        /// </summary>
        private async Task UpdateInsertReportDate(DateTime? date, Guid reportId, ReportDateType dateType, DateTime recordDate)
        {
            bool isInsert = false;
            var reportDateTable = _cacheManager.GetOfflineSyncTable<ReportDate>();
            //check DateType exist
            var reportDate = reportDateTable.FirstOrDefault(d => d.ReportId == reportId && (ReportDateType)d.DateTypeId == dateType);
            if (reportDate == null)
            {
                if (date == null)
                {
                    //selected Not specified
                    return;
                }

                isInsert = true;
                reportDate = new ReportDate();
            }
            else if (date == null)
            {
                //mark this rec inactive
                reportDate.IsInactive = true;
                await reportDateTable.UpdateAsync(reportDate);

                return;
            }

            //fill values
            reportDate.ReportId = reportId;
            reportDate.DateTypeId = dateType;
            reportDate.Date = date.Value;
            reportDate.IsInactive = false;
            if (isInsert)
            {
                // RecordDate is set only on insert, so an update keeps the row's first record
                // date.
                reportDate.RecordDate = recordDate;
                await reportDateTable.InsertAsync(reportDate);
            }
            else
            {
                await reportDateTable.UpdateAsync(reportDate);
            }
        }

        /// <summary>
        /// Requests field definitions for every group that has the case report module. With batch
        /// support all requests go out as one flat list, six per group, so two groups give twelve
        /// requests; otherwise each group's ids are sent one call at a time.
        /// </summary>
        private void LoadCaseReportFieldDef()
        {
            var groups = _reportUserData.GetAllGroupsForModule((int)ZenmerelModuleType.CaseReport);

            if (_fieldDefData.HasBatchSupport)
            {
                _fieldDefData.SetFieldDefFields(groups.Select(x => new List<FieldDefFieldRequest>
                {
                    new FieldDefFieldRequest(1, x.Id.Value, true),
                    new FieldDefFieldRequest(76, x.Id.Value, true),
                    new FieldDefFieldRequest(15, x.Id.Value, true),
                    new FieldDefFieldRequest(17, x.Id.Value, true),
                    new FieldDefFieldRequest(5, x.Id.Value, true),
                    new FieldDefFieldRequest(18, x.Id.Value, true)
                })
                .SelectMany(x => x)
                .ToList());
            }
            else
            {
                foreach (var group in groups)
                {
                    _fieldDefData.SetFieldDefFields(1, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields(76, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields(15, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields(17, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields(5, group.Id.Value, true);
                }
            }
        }

        /// <summary>
        /// Builds the server filter for case report pulls. With no ids it selects the current
        /// user's active case reports recorded since midnight today, plus any active case report
        /// whose fk_Report appears on a locally cached DailyEvent. With ids it selects the active
        /// case reports for exactly those reports. Each id is rendered as a Guid("...") literal
        /// inside the condition from BuildInConditionForQuery.
        /// </summary>
        private PullOperation GetCaseReportPullOperation(List<Guid> reportIds = null)
        {
            var filterExpression = "(IsInactive = False";
            if (reportIds == null)
            {
                // The opening parenthesis of filterExpression is closed at the end of this clause,
                // so the daily event branch is ORed as a separate group.
                filterExpression += $" and  Recorder = {_reportUserData.GetUser().Id}"
                               + $" and  RecordDate >= Datetime(\"{DateTime.Today.ToString("yyyy-MM-ddTHH:mm:ss")}\"))";

                //pull more from DailyEvent with ReportId not null + CaseReport from DailyEvent
                var dailyEventTable = _cacheManager.GetOfflineSyncTable<DailyEvent>();
                // Only DailyEvent rows already in the local cache count, so this list reflects
                // daily events synced earlier.
                var reportIdList = dailyEventTable.Where(p => p.ReportId != null).Select(p => p.ReportId).ToList();
                if (reportIdList.Count > 0)
                {
                    filterExpression += $" or (IsInactive = False and ({BuildInConditionForQuery("fk_Report", reportIdList, "Guid(\"{0}\")", "\"),Guid(\"")}))";
                }
            }
            else
            {
                // Here the closing parenthesis after the id condition closes the one opened in the
                // initial expression.
                filterExpression += $" and ({BuildInConditionForQuery("fk_Report", reportIds, "Guid(\"{0}\")", "\"),Guid(\"")}))";
            }

            var pullOperation = new PullOperation
            {
                DataType = typeof(Portable.DTO.CaseReport.CaseReport),
                FilterExpression = filterExpression
            };
            return pullOperation;
        }

        /// <summary>
        /// Pulls with the default, id-less filter; a failure is logged with the filter text and
        /// rethrown to the sync caller.
        /// </summary>
        private async Task PullCaseReport(string syncKey)
        {
            var query = GetCaseReportPullOperation().CreateSyncQueryOptions();

            try
            {
                var pullTable = _cacheManager.GetOfflineSyncTable<Portable.DTO.CaseReport.CaseReport>();
                await pullTable.PullAsync(syncKey, query);
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error pulling data from CaseReportTable, expression: '" + query.FilterExpression + "'", ex));
                throw;
            }
        }

        /// <summary>
        /// The {0} placeholder is filled with an IN condition on fk_report from the Guid values
        /// passed to CreateSyncQueryOptions. In a batch pull, DependOn and DependOnProperty tie the
        /// operation to the pulled CaseReport rows' ReportId.
        /// </summary>
        private PullOperation GetReportIncidentPullOperation()
        {
            var pullOperation = new PullOperation
            {
                DataType = typeof(ReportIncident),
                FilterExpression = "({0}) and IsInactive = False",
                FilterReplacement = new InOperatorFilterReplacement("fk_report", typeof(Guid)),
                DependOn = typeof(CaseReport),
                DependOnProperty = "ReportId"
            };

            return pullOperation;
        }

        private async Task PullReportIncident(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
        {
            // A null or empty list ends the method without a server call.
            if (reportIdList == null || reportIdList.Count <= 0)
            {
                return;
            }
            var query = GetReportIncidentPullOperation().CreateSyncQueryOptions(reportIdList.Cast<object>());

            try
            {
                var pullTable = _cacheManager.GetOfflineSyncTable<ReportIncident>();
                await pullTable.PullAsync(syncKey, query, shouldIgnoreDelta);
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error pulling data from ReportIncidentTable, expression: '" + query.FilterExpression + "'", ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the DailyEvent that records work on a case report, but only when the report has
        /// incidents and the caller says something changed. The note reads, for example, "Working
        /// on a Case Report Report #57 with Incidents - A, B" for label Case Report, tracking
        /// number 57 and two incidents named A and B.
        /// </summary>
        private async Task InsertOrUpdateOrioDailyEvent(Portable.DTO.CaseReport.CaseReport caseReport, bool isOffline, DateTime reportOpenedDate, bool hasChanges = false)
        {
            if (IsAutoSave(caseReport))
            {
                return;
            }
            
            if (!hasChanges)
            {
                return;
            }
            
            var incidentTypes = GetIncidentTypes(caseReport);
            var orioCaseReportCustomLabelText = GetCaseReportModuleName();
            // Passed by ref because the lookup may replace the label with Case Report, and the
            // note must use the label that matched.
            var activityTypeId = GetActivityTypeId(ref orioCaseReportCustomLabelText);
            var reportNumber = GetReportNumber(caseReport);

            var dailyEventTable = _cacheManager.GetOfflineSyncTable<DailyEvent>();
            // Only the first event found for this ReportId is reused.
            var oldEvent = dailyEventTable.FirstOrDefault(d => d.ReportId == caseReport.Report.ReportId);
            // An existing event is saved again as found; the initializer fills values only for a
            // new one. User ids fall back to 1 when the current user has none, and location ids of
            // -1 or less become null.
            var dailyEvent = oldEvent ?? new DailyEvent
            {
                ReportId = caseReport.Report.ReportId,
                RecordDate = DateTime.Now,
                IsInactive = false,
                GroupId = caseReport.Report.GroupId,
                Recorder = _reportUserData.GetUser().Id ?? 1,
                UserId = _reportUserData.GetUser().Id ?? 1,
                ActivityTypeId = activityTypeId,
                EventStart = reportOpenedDate,
                EventEnd = DateTime.Now,
                LocationId = caseReport.Report.ReportAddress?.LocationId.NullIf(x => x <= -1),
                SecondaryLocationId = caseReport.Report.ReportAddress?.LocationSecondaryId.NullIf(x => x <= -1),
                Note = string.Format("Working on a {0} Report #{1}{2}", orioCaseReportCustomLabelText, reportNumber, incidentTypes),
                IsForCaseReport = true,
                StreetNumber = caseReport.Report?.ReportAddress?.StreetNumber,
                DirectionId = caseReport?.Report?.ReportAddress?.DirectionId,
                Street = caseReport?.Report?.ReportAddress?.Street,
                StreetTypeId = caseReport?.Report?.ReportAddress?.StreetTypeId,
                Apartment = caseReport?.Report?.ReportAddress?.Apartment,
                City = caseReport?.Report?.ReportAddress?.City,
                State = caseReport?.Report?.ReportAddress?.State,
                Zip = caseReport?.Report?.ReportAddress?.Zip,
                Country = caseReport?.Report?.ReportAddress?.Country
            };

            await dailyEventTable.InsertOrUpdateAsync(dailyEvent);
            // Online, DailyEventData's static status is reset to NotStarted so the following
            // LoadCacheFor call sees a not-started cache and runs LoadDailyEventAndData.
            if (!isOffline)
            {
                DailyEventData.CacheStatus = CacheStatus.NotStarted;
                await _cacheManager.LoadCacheFor<DailyEventData>(DailyEventData.CacheStatus, p => p.LoadDailyEventAndData(), true);
            }
        }

        /// <summary>
        /// Picks the number shown for a report: ReferenceNumber when it has text, else
        /// TrackingNumber when positive, else OfflineMobileNumber. A blank reference with tracking
        /// number 57 gives "57"; a blank reference with tracking 0 gives the offline mobile number.
        /// </summary>
        private static string GetReportNumber(Portable.DTO.CaseReport.CaseReport caseReport)
        {
            var reportNumber = string.Empty;
            if (!string.IsNullOrWhiteSpace(caseReport.Report.ReferenceNumber) || caseReport.Report.TrackingNumber > 0)
            {
                reportNumber = !string.IsNullOrWhiteSpace(caseReport.Report.ReferenceNumber)
                    ? caseReport.Report.ReferenceNumber
                    : caseReport.Report.TrackingNumber.ToString();
            }
            if (string.IsNullOrEmpty(reportNumber))
            {
                reportNumber = caseReport.Report.OfflineMobileNumber;
            }

            return reportNumber;
        }

        /// <summary>
        /// Looks up the ActivityType dictionary entry matched by partial text against REPORT
        /// WRITING followed by the label in parentheses; ids below 1 mean no match and start the
        /// fallback chain.
        /// </summary>
        private int GetActivityTypeId(ref string orioCaseReportCustomLabelText)
        {
            var actiityTypeIdBasedOnUserDefinedValue = _dictionaryData.GetDictionaryIdFromPartialText("REPORT WRITING (" + orioCaseReportCustomLabelText + ")", "ActivityType");
            if (actiityTypeIdBasedOnUserDefinedValue < 1)
            {
                actiityTypeIdBasedOnUserDefinedValue = GetActivityTypeInactiveOrDefault(ref orioCaseReportCustomLabelText);
            }
            return actiityTypeIdBasedOnUserDefinedValue;
        }

        /// <summary>
        /// A report without incidents is treated as an auto-save and gets no daily event; this
        /// check also keeps GetIncidentTypes from reading a null list.
        /// </summary>
        private bool IsAutoSave(Portable.DTO.CaseReport.CaseReport caseReport)
        {
            return caseReport.ReportIncidents == null || caseReport.ReportIncidents.Count < 1;
        }

        /// <summary>
        /// Builds the note suffix from each incident's HIncidentType.FullString, read straight from
        /// the offline database. An unknown type adds an empty entry but still its separator, so
        /// incidents A and then an unknown one give " with Incidents - A, ".
        /// </summary>
        private StringBuilder GetIncidentTypes(Portable.DTO.CaseReport.CaseReport caseReport)
        {
            var incidentTypes = new StringBuilder();
            if (caseReport.ReportIncidents.Count > 0)
            {
                incidentTypes.Append(" with Incidents - ");
                var commaString = "";
                foreach (var incident in caseReport.ReportIncidents)
                {
                    incidentTypes.Append(commaString);
                    commaString = ", ";
                    var incidentData = _dataClient.OfflineDB.Table<HIncidentType>().FirstOrDefault(i => i.Id == incident.IncidentTypeId);
                    var result = incidentData?.FullString ?? string.Empty;
                    incidentTypes.Append(result);
                }
            }
            return incidentTypes;
        }

        /// <summary>
        /// Fallback chain: the user-defined label again with the extra true flag, then the label
        /// replaced by Case Report, tried without and then with that flag. The replacement is
        /// written back through ref, so the caller's note uses Case Report. If nothing yields an id
        /// of 1 or more, an ArgumentException naming the label escapes to UpdateInsertCaseReport
        /// after the report rows are already saved.
        /// </summary>
        private int GetActivityTypeInactiveOrDefault(ref string orioCaseReportCustomLabelText)
        {
            var actiityTypeIdBasedOnUserDefinedValue = _dictionaryData.GetDictionaryIdFromPartialText("REPORT WRITING (" + orioCaseReportCustomLabelText + ")", "ActivityType", true);
            //Set its "Activity" type to "Case Report".
            if (actiityTypeIdBasedOnUserDefinedValue < 1)
            {
                orioCaseReportCustomLabelText = "Case Report";
                actiityTypeIdBasedOnUserDefinedValue = _dictionaryData.GetDictionaryIdFromPartialText("REPORT WRITING (" + orioCaseReportCustomLabelText + ")", "ActivityType");

                if (actiityTypeIdBasedOnUserDefinedValue < 1)
                {
                    actiityTypeIdBasedOnUserDefinedValue = _dictionaryData.GetDictionaryIdFromPartialText("REPORT WRITING (" + orioCaseReportCustomLabelText + ")", "ActivityType", true);
                }

                if (actiityTypeIdBasedOnUserDefinedValue < 1)
                {
                    throw new ArgumentException("Invalid Activity Type. [" + orioCaseReportCustomLabelText + "]");
                }
            }
            return actiityTypeIdBasedOnUserDefinedValue;
        }

        #endregion Private Methods

        #region Pull/Synchronous

        /// <summary>
        /// Runs under the base class's Sync. state carries LoadCaseReportAndData's
        /// loadReportDetails; anything that is not a bool counts as true.
        /// </summary>
        protected override async Task ExecuteSyncAsync(object state)
        {
            var loadReportDetails = (state as bool?) ?? true;

            string syncKey = "CaseReportSync";

            // Pending local changes are pushed before anything is pulled, so locally edited rows
            // go up before the pull refreshes those tables.
            await _cacheManager.PushOfflineSyncTables();

            // Field definitions are requested on every sync, before the pull.
            LoadCaseReportFieldDef();

            // Null ids select the default filter from GetCaseReportPullOperation, and
            // shouldIgnoreDelta is false.
            await PullCaseReportAndData(syncKey, null, false, loadReportDetails);
        }
        #endregion Pull/Synchronous

        /// <summary>
        /// Searches on the server and keeps only results whose group grants the user read
        /// permission or that the user recorded. Any exception is logged and the results gathered
        /// so far are returned, so callers see an empty or partial list rather than an error.
        /// </summary>
        public async Task<List<CaseReportSearchModel>> SearchCaseReportsWithOptions(CaseReportRequest request)
        {
            var caseReportsResult = new List<CaseReportSearchModel>();

            try
            {
                Analytics.TrackEvent($"Get Case Reports New Dtos", null);

                var currentUser = _reportUserData.GetUser();
                var currentUserId = currentUser.Id ?? -1;
                // The caller's request is modified here: currentUserId is set to the user's id, or
                // -1 when it has none.
                request.currentUserId = currentUserId;
                var caseReports = await _dataClient.GetAsync<ResponseDTO<CaseReportSearchModel>, CaseReportRequest>(request, CaseReportGroupUrl);

                if (caseReports.Results == null || caseReports.Results.Count == 0) { return caseReportsResult; }

                foreach (var result in caseReports.Results)
                {
                    // Permission is checked against each result's own group, one lookup per row.
                    var permission = _reportUserData.GetUserRolePermission(ZenmerelModuleType.CaseReport, result.GroupId);
                    var userIsSearcher = permission != null && permission.IsReader;
                    var recorderIsSearcher = result.Recorder == currentUserId;
                    if (userIsSearcher || recorderIsSearcher)
                    {
                        caseReportsResult.Add(result);
                    }
                }
                return caseReportsResult;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return caseReportsResult;
            }
        }

        /// <summary>
        /// Searches the local database with hand-built SQL. A reference number, if given, is the
        /// only criterion; otherwise recorder, active state, date window, location and group apply.
        /// Each row goes through MapOfflineToCaseReportSearchModel, which drops reports the user
        /// may not see. Errors are logged and whatever was collected is still returned, newest
        /// ReportDateTime first.
        /// </summary>
        public List<CaseReportSearchModel> SearchOfflineCaseReportsWithOptions(CaseReportRequest request)
        {
            var caseReportsResult = new List<CaseReportSearchModel>();
            try
            {
                Analytics.TrackEvent($"Get Offline Case Reports", null);

                StringBuilder query = new StringBuilder();//[CAUTION] SQLite.Net does not create query that suitable for Android. use manual sql

                query.Append(" SELECT [CaseReport].*, [Report].IsInactive FROM [CaseReport] ");
                query.Append("  INNER JOIN [Report] ON [Report].id = [CaseReport].ReportId");

                if (!string.IsNullOrWhiteSpace(request.ReferenceNumber))
                {
                    UpdateSearchOfflineCaseReportsQueryWithReferenceNumber(request.ReferenceNumber.ToString(), ref query);
                }
                else
                {
                    UpdateSearchOfflineCaseReportsQueryWithoutReferenceNumber(request, ref query);
                }

                var cReports = _dataClient.OfflineDB.Query<Portable.DTO.CaseReport.CaseReport>(query.ToString(), 0).ToList();

                if (cReports == null || cReports.Count == 0) { return caseReportsResult; }

                // IsSingleGroup on each result is true when the report user service returns
                // exactly one group id.
                var allGroups = _reportUserData.GetAllGroupIds();
                var isSingleGroup = allGroups.Count == 1;
                var currentUser = _reportUserData.GetUser();
                var currentUserId = currentUser.Id ?? -1;

                foreach (var cReport in cReports)
                {
                    var searchResult = MapOfflineToCaseReportSearchModel(cReport, isSingleGroup, currentUserId, currentUser.HasConfidentialAccess);
                    if (searchResult != null)
                    {
                        caseReportsResult.Add(searchResult);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return caseReportsResult
                .OrderByDescending(c => c.ReportDateTime)
                .ToList();
        }

        /// <summary>
        /// Same reassembly as GetCaseReportByReferenceId but keyed by ReportId, and when the Report
        /// row exists a new empty ReportAddress is attached if none is stored, so ReportAddress is
        /// not null.
        /// </summary>
        public Portable.DTO.CaseReport.CaseReport RetrieveCaseReportDetailsFromSyncTables(Guid reportId)
        {
            var caseReport = _cacheManager.GetOfflineSyncTable<Portable.DTO.CaseReport.CaseReport>().FirstOrDefault(p => p.ReportId == reportId);
            if (caseReport != null)
            {
                caseReport.ReportIncidents = _cacheManager.GetOfflineSyncTable<ReportIncident>().Where(p => p.ReportId == caseReport.ReportId).ToList();

                caseReport.Report = _cacheManager.GetOfflineSyncTable<Report>().FirstOrDefault(p => p.ReportId == caseReport.ReportId);

                if (caseReport.Report != null)
                {
                    caseReport.Report.ReportAddress = _cacheManager.GetOfflineSyncTable<ReportAddress>().FirstOrDefault(p => p.ReportId == caseReport.ReportId) ?? new ReportAddress();
                    caseReport.Report.DateReported = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == caseReport.ReportId && p.DateTypeId == ReportDateType.DateReported);
                    caseReport.Report.OccurredDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == caseReport.ReportId && p.DateTypeId == ReportDateType.OccurredDate);
                    caseReport.Report.OccurredEndDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == caseReport.ReportId && p.DateTypeId == ReportDateType.IncidentOccurredBefore);
                    caseReport.Report.Narrative = _cacheManager.GetOfflineSyncTable<ReportNarrative>().FirstOrDefault(p => p.ReportId == caseReport.ReportId);
                }
            }
            return caseReport;
        }

        #region Pull Details

        /// <summary>
        /// Pulls specific reports and their related data. A null or empty id list returns without
        /// pulling. Failures are sorted by exception type name in the branches below.
        /// </summary>
        public async Task PullCaseReportsAndData(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false, bool loadReportDetails = true)
        {
            try
            {
                if (reportIds.IsNullOrEmpty())
                {
                    return;
                }

                await PullCaseReportAndData(syncKey, reportIds, shouldIgnoreDelta, loadReportDetails);
            }
            catch (Exception ex)
            {
                switch (ex.GetType().Name)
                {
                    // Exceptions are matched by type name; an unauthorized sync signs the user out
                    // and then rethrows nothing, an unreachable server marks it unavailable, and any
                    // other DataSyncException is swallowed.
                    case "DataSyncException":
                        var dsEx = (ex as DataSyncException);
                        if (dsEx.Type == DataSyncExceptionType.Unauthorized)
                        {
                            _authenticationManager.SetIsAuthenticated(false);
                        }

                        if (dsEx.Type == DataSyncExceptionType.ServerDown)
                        {
                            _authenticationManager.SetIsServerUnavailable(true, true);
							return;
                        }

                        break;
                    default:
                        // Any exception not named DataSyncException is logged with a pointer to
                        // the Web API log and rethrown with its original stack.
                        Logger.Log(new Exception("Error pulling search data, check WebApi log for detailed error message", ex));
                        throw;
                }
            }
        }

        /// <summary>
        /// Uses the same CaseReportSync key as the full sync and loads report details.
        /// </summary>
        public async Task PullSingleCaseReportAndData(Guid reportId, bool shouldIgnoreDelta = false)
        {
            var syncKey = "CaseReportSync";
            await PullCaseReportsAndData(syncKey, new List<Guid> { reportId }, shouldIgnoreDelta);
        }

        /// <summary>
        /// Read rule for one cached case report. Null input, or no case report permission for its
        /// group (a null group is checked as -1), gives false. A confidential report is readable
        /// exactly when the user has confidential access, whatever the recorder or reader
        /// permission. A non-confidential report is readable by readers of the group and otherwise
        /// only by the user who recorded it.
        /// </summary>
        public bool UserCanReadCaseReport(Portable.DTO.CaseReport.CaseReport caseReportToCheck)
        {
            if (caseReportToCheck == null)
            {
                return false;
            }

            var groupId = caseReportToCheck.Report.GroupId;

            var user = _reportUserData.GetUser();

            var isConfidential = caseReportToCheck.IsConfidential == true;

            var caseReportRecorder = -1;
            // Recorder comes from the Report row; a value that is not positive becomes -1.
            if (caseReportToCheck.Report?.Recorder > 0)
            {
                caseReportRecorder = caseReportToCheck.Report.Recorder;
            }

            var permission = _reportUserData.GetUserRolePermission(ZenmerelModuleType.CaseReport, groupId ?? -1);
            if (permission == null)
            {
                return false;
            }

            //show confidential if user flagged with confidential password.
            if (isConfidential && user.HasConfidentialAccess)
            {
                return true;
            }
            else if (isConfidential && !user.HasConfidentialAccess)
            {
                return false;
            }
            //show normal case reports
            if (isConfidential || !permission.IsReader)
            {
                if (caseReportRecorder != user.Id)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion Pull Details

        #region Private Pull Details Methods

        /// <summary>
        /// Two ways to pull. When the BatchPull feature is available, all operations go in one
        /// PullOfflineSyncTables call: case reports first, then incidents, report, contact, vehicle
        /// and property data keyed on CaseReport.ReportId, and loadReportDetails is not used.
        /// Otherwise separate pulls run concurrently. With shouldIgnoreDelta, vehicle owner
        /// contacts missing locally are pulled afterwards in either case.
        /// </summary>
        private async Task PullCaseReportAndData(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false, bool loadReportDetails = true)
        {
            List<ReportDateType> dateTypesToLoad = new List<ReportDateType>
            {
                ReportDateType.DateReported,
                ReportDateType.OccurredDate,
                ReportDateType.IncidentOccurredBefore
            };

            // hasChanges holds whether the BatchPull feature is available, not whether data
            // changed.
            var hasChanges = await _cacheManager.HasDataSyncFeatureAsync<Portable.DTO.CaseReport.CaseReport>(Features.BatchPull);
            if (hasChanges)
            {
                var dependOn = typeof(Portable.DTO.CaseReport.CaseReport);
                var dependOnProperty = nameof(Portable.DTO.CaseReport.CaseReport.ReportId);
                var pullOperations = new List<PullOperation>() { GetCaseReportPullOperation(reportIds), GetReportIncidentPullOperation() };
                pullOperations.AddRange(_reportMiscData.GetReportPullOperations(dependOn, dependOnProperty, dateTypesToLoad));
                pullOperations.AddRange(_reportMiscData.GetContactPullOperations(dependOn, dependOnProperty));
                pullOperations.AddRange(_reportMiscData.GetVehiclePullOperations(dependOn, dependOnProperty));
                pullOperations.AddRange(_reportMiscData.GetPropertyPullOperations(dependOn, dependOnProperty));

                await _cacheManager.PullOfflineSyncTables(syncKey, pullOperations, shouldIgnoreDelta);
            }
            else
            {
                var tasks = new List<Task>();

                // With ids, the case report pull runs concurrently with the dependent pulls below,
                // since the ids are already known.
                if (reportIds?.Count > 0)
                {
                    tasks.Add(PullCaseReportsByIds(syncKey, reportIds, shouldIgnoreDelta));
                }
                else
                {
                    // Without ids the case report pull must finish first: the dependent pulls use
                    // every ReportId then in the local CaseReport table, including rows cached
                    // before this pull.
                    await PullCaseReport(syncKey);
                    reportIds = _cacheManager.GetOfflineSyncTable<Portable.DTO.CaseReport.CaseReport>().Select(p => p.ReportId).ToList();
                }

                if (reportIds?.Count > 0)
                {
                    tasks.Add(PullReportIncident(syncKey, reportIds, shouldIgnoreDelta));
                    // With loadReportDetails false, only incidents are pulled alongside the case
                    // reports.
                    if (loadReportDetails)
                    {
                        tasks.Add(_reportMiscData.PullReport(syncKey, reportIds, shouldIgnoreDelta));
                        tasks.Add(_reportMiscData.PullReportAddress(syncKey, reportIds, shouldIgnoreDelta));
                        tasks.Add(_reportMiscData.PullReportDate(syncKey, reportIds, dateTypesToLoad, shouldIgnoreDelta));
                        tasks.Add(_reportMiscData.PullReportDigitalMedia(syncKey, reportIds, shouldIgnoreDelta));
                        tasks.Add(_reportMiscData.PullReportNarrative(syncKey, reportIds, shouldIgnoreDelta));
                        tasks.Add(_reportMiscData.PullContact(syncKey, reportIds, shouldIgnoreDelta));
                        tasks.Add(_reportMiscData.PullVehicle(syncKey, reportIds, shouldIgnoreDelta));
                    }
                }

                // WhenAll waits for every pull; if one fails, its exception surfaces here after
                // the rest have finished.
                await Task.WhenAll(tasks);
            }

            if (shouldIgnoreDelta)
            {
                await GetVehicleOwnerInfoIntoOfflineSyncCache(syncKey);
            }
        }

        /// <summary>
        /// Collects the owner entity ids of all locally cached vehicles and pulls each owner
        /// contact not already in the local cache, one at a time.
        /// </summary>
        private async Task GetVehicleOwnerInfoIntoOfflineSyncCache(string syncKey)
        {
            var ownerIdList = _cacheManager.GetOfflineSyncTable<Portable.DTO.Vehicle.Vehicle>().Where(p => p.EntityId != null).Select(p => p.EntityId).ToList();
            if (!ownerIdList.IsNullOrEmpty())
            {
                // Each contact pull is awaited, so this method ends after the pulls and their
                // failures reach the caller.
                foreach (var ownerId in ownerIdList)
                {
                    var contact = _reportMiscData.GetContactById(ownerId.Value);
                    if (contact == null)
                    {
                        await _reportMiscData.PullContactById(syncKey, ownerId.Value, true);
                    }
                }
            }
        }
		
        /// <summary>
        /// Adds a WHERE clause matching the text anywhere in the tracking number (when the text
        /// parses as an int) or the reference number, or in the offline mobile number. Single
        /// quotes are doubled so the value stays inside the SQL string literal. For example, 123
        /// gives TrackingNumber LIKE '%123%' OR OfflineMobileNumber LIKE '%123%'; since AND binds
        /// tighter than OR, each IS NOT NULL stays paired with its LIKE.
        /// </summary>
        private void UpdateSearchOfflineCaseReportsQueryWithReferenceNumber(string referenceNumber, ref StringBuilder query)
        {
            referenceNumber = referenceNumber?.Replace("'", "''");
            int result;
            var parsed = int.TryParse(referenceNumber, out result);
            if (parsed)
            {
                query.AppendFormat(" WHERE  ([Report].TrackingNumber IS NOT NULL AND CAST([Report].TrackingNumber AS TEXT) LIKE '%{0}%'", referenceNumber);
            }
            else
            {
                query.AppendFormat(" WHERE ([Report].ReferenceNumber IS NOT NULL AND [Report].ReferenceNumber LIKE '%{0}%'", referenceNumber);
            }
            // This clause closes the parenthesis opened by either WHERE above.
            query.AppendFormat("  OR [Report].OfflineMobileNumber IS NOT NULL AND [Report].OfflineMobileNumber LIKE '%{0}%')", referenceNumber);
        }

        /// <summary>
        /// Adds the filters used when no reference number is given. The recorder is the requested
        /// officer when SearchOfficerId is positive, else the current user. Inactive reports are
        /// excluded unless deleted results are requested. Dates are compared against
        /// DateTime.Ticks, which requires the date columns to hold tick values.
        /// </summary>
        private void UpdateSearchOfflineCaseReportsQueryWithoutReferenceNumber(CaseReportRequest request, ref StringBuilder query)
        {
            var officerId = request.SearchOfficerId > 0 ? request.SearchOfficerId : _reportUserData.GetUser().Id;
            query.AppendFormat(" WHERE [CaseReport].Recorder = {0}", officerId);

            var includeDeletedResults = request.IncludeDeletedInSearchResults ?? false;
            var isActive = !includeDeletedResults;
            if (isActive)
            {
                query.Append(" AND [Report].IsInactive = 0 ");
            }

            // The default window runs from two days ago to now. Each bound is met by the
            // CaseReport's RecordDate or by any ReportDate row of the report, checked separately:
            // a report recorded ten days ago with an occurred date yesterday passes the start
            // bound through the ReportDate and the end bound through its RecordDate.
            var start = request.Start ?? DateTime.Now.AddDays(-2);

            query.AppendFormat(" AND ([CaseReport].RecordDate >= '{0}' ", start.Ticks.ToString());
            query.AppendFormat("  OR EXISTS(SELECT NULL FROM [ReportDate] WHERE [ReportDate].ReportId = [Report].id AND [ReportDate].Date >= '{0}')) ", start.Ticks.ToString());

            var end = request.End ?? DateTime.Now;
            query.AppendFormat(" AND ([CaseReport].RecordDate <= '{0}' ", end.Ticks.ToString());
            query.AppendFormat("  OR EXISTS(SELECT NULL FROM [ReportDate] WHERE [ReportDate].ReportId = [Report].id AND [ReportDate].Date <= '{0}')) ", end.Ticks.ToString());
            // Location filtering applies only to positive location ids; null, zero or negative ids
            // add no condition.
            if (request.Report?.ReportAddress?.fk_Location != null)
            {
                if (request.Report?.ReportAddress?.fk_Location > 0)
                {
                    query.AppendFormat(" AND EXISTS(SELECT NULL FROM [ReportAddress] WHERE [Report].id = [ReportAddress].ReportId AND [ReportAddress].LocationId = {0}) ", request.Report.ReportAddress.fk_Location);
                }
            }
            // Likewise only a positive GroupId narrows the search.
            if (request.GroupId != null && request.GroupId > 0)
            {
                query.AppendFormat(" AND [Report].GroupId = {0}", request.GroupId);
            }
        }

        /// <summary>
        /// Chooses the date shown for a cached case report: the occurred date, else the reported
        /// date, else the case report's RecordDate. The Report row is looked up separately and both
        /// go to MapToCaseReportSearchModel for the permission checks.
        /// </summary>
        private CaseReportSearchModel MapOfflineToCaseReportSearchModel(Portable.DTO.CaseReport.CaseReport caseReport, bool isSingleGroup, int currentUserId, bool hasConfidentialAccess)
        {
            // A null IsConfidential counts as not confidential.
            var isConfidential = caseReport.IsConfidential.GetValueOrDefault();
            var caseReportDateTime = caseReport.RecordDate;

            var reportDateOccurred = _cacheManager.GetOfflineSyncTable<ReportDate>().Where(r => r.ReportId == caseReport.ReportId && r.DateTypeId == ReportDateType.OccurredDate).Select(t => t.Date).FirstOrDefault();
            if (reportDateOccurred != null)
            {
                caseReportDateTime = reportDateOccurred.Value;
            }
            else
            {
                var reportDateReported = _cacheManager.GetOfflineSyncTable<ReportDate>().Where(r => r.ReportId == caseReport.ReportId && r.DateTypeId == ReportDateType.DateReported).Select(t => t.Date).FirstOrDefault();
                if (reportDateReported != null)
                {
                    caseReportDateTime = reportDateReported.Value;
                }
            }

            var reportForCaseReport = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.Report>().FirstOrDefault(r => r.ReportId == caseReport.ReportId);

            return MapToCaseReportSearchModel(isConfidential, reportForCaseReport, caseReportDateTime, isSingleGroup, caseReport.Recorder, currentUserId, hasConfidentialAccess);
        }

        /// <summary>
        /// Builds a search row, or returns null when the user may not see it. The user needs read
        /// permission for the group or must be the recorder, and a confidential report also needs
        /// the user to be its recorder or to have confidential access. Without a Report row, group
        /// 0 and recorder 0 are used for the checks. The displayed number prefers ReferenceNumber
        /// over a positive TrackingNumber.
        /// </summary>
        private CaseReportSearchModel MapToCaseReportSearchModel(bool isConfidential, Portable.DTO.Report.Report reportForCaseReport, DateTime caseReportDateTime, bool isSingleGroup, int caseReportRecorder, int currentUserId, bool hasConfidentialAccess)
        {
            string referenceNumber = null;
            string offlineMobileNumber = null;
            string officerName = null;
            string reportId = null;
            int recorderId = 0;
            int groupId = 0;

            if (reportForCaseReport != null)
            {
                if (!string.IsNullOrWhiteSpace(reportForCaseReport.ReferenceNumber))
                {
                    referenceNumber = reportForCaseReport.ReferenceNumber;
                }
                else if (reportForCaseReport.TrackingNumber > 0)
                {
                    referenceNumber = reportForCaseReport.TrackingNumber.ToString();
                }
                offlineMobileNumber = reportForCaseReport.OfflineMobileNumber;
                reportId = reportForCaseReport.ReportId.ToString();
                // The Report's recorder wins when positive; otherwise the CaseReport's recorder is
                // used, and the officer name is looked up only for a positive id.
                recorderId = reportForCaseReport.Recorder > 0 ? reportForCaseReport.Recorder : caseReportRecorder;
                groupId = reportForCaseReport.GroupId ?? -1;

                if (recorderId > 0)
                {
                    officerName = _reportUserData.GetUserFullNameById(recorderId);
                }
            }

            var permission = _reportUserData.GetUserRolePermission(ZenmerelModuleType.CaseReport, groupId);
            var userIsSearcher = permission != null && permission.IsReader;
            var recorderIsSearcher = recorderId == currentUserId;

            if (userIsSearcher || recorderIsSearcher)
            {
                // hasConfidentialAccess alone passes this check; without it, only non-confidential
                // reports or the user's own pass.
                if ((!isConfidential || (isConfidential && recorderId == currentUserId)) | hasConfidentialAccess)
                {
                    return new CaseReportSearchModel
                    {
                        GroupId = groupId,
                        OfficerName = officerName,
                        ReportDateTime = caseReportDateTime,
                        ReportId = reportId,
                        ReportNumber = referenceNumber,
                        OfflineMobileNumber = offlineMobileNumber,
                        IsSingleGroup = isSingleGroup
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Like PullCaseReport but filtered to the given report ids and honouring
        /// shouldIgnoreDelta; errors are logged with the filter text and rethrown.
        /// </summary>
        private async Task PullCaseReportsByIds(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            var query = GetCaseReportPullOperation(reportIds).CreateSyncQueryOptions();
            try
            {
                var pullTable = _cacheManager.GetOfflineSyncTable<Portable.DTO.CaseReport.CaseReport>();
                await pullTable.PullAsync(syncKey, query, shouldIgnoreDelta);
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error pulling data for Search result item from CaseReportTable, expression: '" + query.FilterExpression + "'", ex));
                throw;
            }
        }

        #endregion Private Pull Details Methods
    }
}
