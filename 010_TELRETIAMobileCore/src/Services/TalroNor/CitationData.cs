/*
 * Manages citation reports on the mobile client. It builds new citation objects, syncs citations
 * and their report-level data (violations, report, address, dates, media, narrative, contacts,
 * vehicles, property) from the server into offline sync tables, and searches citations online and
 * offline. ExecuteSyncAsync is the full sync path: it pushes pending local changes, loads field
 * definitions and payment formulas, then pulls. It pulls either as one batch of dependent pull
 * operations or, without batch support, citations first and then the child tables keyed by the
 * citations' ReportIds. PullSingleCitationAndData follows the same citation-then-children order
 * for one citation. Reads build a Citation by attaching its cached child rows that share its
 * ReportId, and most report-level work is delegated to IReportMiscData and IReportUserData.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Citation;
using TELRETIA.Portable.DTO.Contact;
using TELRETIA.Portable.DTO.Report;
using TELRETIA.Portable.DTO.Vehicle;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SQLite;
using TELRETIA.Portable.DTO.Property;
using ServiceStack;
using TELRETIA.Mobile.Core.Services.DataManagement;
using Property = TELRETIA.Portable.DTO.Property.Property;
using ReportAddress = TELRETIA.Portable.DTO.Report.ReportAddress;
using ReportDate = TELRETIA.Portable.DTO.Report.ReportDate;
using ReportNarrative = TELRETIA.Portable.DTO.Report.ReportNarrative;
using ReportType = TELRETIA.Common.Enums.ReportType;
using ReportViolation = TELRETIA.Portable.DTO.Report.ReportViolation;
using Vehicle = TELRETIA.Portable.DTO.Vehicle.Vehicle;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class CitationData : BaseData, ICitationData
    {
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IFieldDefFieldData _fieldDefData;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IReportMiscData _reportMiscData;
        private readonly IReportUserData _reportUserData;
        /// <summary>
        /// Static, so every instance shares one sync status; LoadCitationAndData passes this
        /// property's getter and setter to the base Sync call.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }
        /// <summary>
        /// Base route for the filtered online search in GetOnlineCitationSearchResultsByFilters.
        /// </summary>
        private const string CitationUrl = "/api/Citation/";

        public CitationData(IDataClient dataClient, ICacheManager cacheManager, IFieldDefFieldData fieldDefData,
            IAuthenticationManager authenticationManager, IReportMiscData reportMiscData,
            IReportUserData reportUserData)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _fieldDefData = fieldDefData;
            _authenticationManager = authenticationManager;
            _reportMiscData = reportMiscData;
            _reportUserData = reportUserData;
        }

        /// <summary>
        /// Delegates submission with the citation report type; reviewSet is forwarded unchanged and
        /// is null unless the caller supplies one.
        /// </summary>
        public async Task<SubmitReportResponse> Submit(Guid reportId, int? reviewSet = null)
        {
            var response = await _reportMiscData.SubmitReport(reportId, ReportType.CitationReport, reviewSet);
            return response;
        }

        public string GetCitationModuleName()
        {
            return _reportUserData.GetModuleName(ReportType.CitationReport);
        }

        public bool IsOrio(int groupId)
        {
            return _reportUserData.IsOrio(ReportType.CitationReport, groupId);
        }

        public bool IsReviewed(int groupId)
        {
            return _reportUserData.IsReviewed(ReportType.CitationReport, groupId);
        }

        public bool BypassWebValidationInMobile(int groupId)
        {
            return _reportUserData.BypassWebValidationInMobile(ReportType.CitationReport, groupId);
        }

        /// <summary>
        /// Builds an in-memory citation with a linked report for the given officer and group;
        /// nothing is written to the cache here. The user is both recorder and issuing officer, the
        /// violation list starts empty rather than null, and the report starts in GroupEntry status
        /// with the device's offline number. The two RecordDate values come from separate
        /// DateTime.Now calls, so they can differ slightly.
        /// </summary>
        public Portable.DTO.Citation.Citation NewCitation(int userId, int groupId)
        {
            Portable.DTO.Citation.Citation tempCitation = new Portable.DTO.Citation.Citation
            {
                IsInactive = false,
                Recorder = userId,
                IssuingOfficerId = userId,
                RecordDate = DateTime.Now,
                ReportViolations = new List<ReportViolation>(),
                Report = new Portable.DTO.Report.Report
                {
                    ReportTypeId = (int)ReportType.CitationReport,
                    GroupId = groupId,
                    RecordDate = DateTime.Now,
                    OfflineMobileNumber = ReportData.OfflineNumber,
                    Status = ReportStatus.GroupEntry
                }
            };
            return tempCitation;
        }

        /// <summary>
        /// Refreshes one citation and its child data into the offline tables. The citation row is
        /// pulled first because its ReportId, read back from the cache, is the key for every child
        /// pull that follows.
        /// </summary>
        public async Task PullSingleCitationAndData(int citationId, bool shouldIgnoreDelta = false)
        {
            try
            {
                // Same sync key that ExecuteSyncAsync uses.
                string syncKey = "CitationSync";
                //pull top level data first
                await PullCitationById(syncKey, citationId, shouldIgnoreDelta);
                // ReportIds are read from the cache after the pull, so a citation that was already
                // cached still yields its ReportId. When no cached row matches, every child pull
                // is skipped.
                var reportIds = _cacheManager.GetOfflineSyncTable<Portable.DTO.Citation.Citation>().Where(p => p.CitationId == citationId)
                    .Select(p => p.ReportId).ToList();

                if (reportIds.IsNullOrEmpty())
                {
                    return;
                }

                //pull all sub report level data
                var tasks = new List<Task>
                {
                    PullReportViolation(syncKey,reportIds,shouldIgnoreDelta),
                    _reportMiscData.PullReport(syncKey, reportIds, shouldIgnoreDelta),
                    _reportMiscData.PullReportAddress(syncKey, reportIds, shouldIgnoreDelta),
                    _reportMiscData.PullReportDate(syncKey, reportIds,
                        new List<ReportDateType>
                        {
                            ReportDateType.OccurredDate,
                            ReportDateType.DueDate
                        }, shouldIgnoreDelta),
                    _reportMiscData.PullReportDigitalMedia(syncKey, reportIds,shouldIgnoreDelta),
                    _reportMiscData.PullReportNarrative(syncKey, reportIds, shouldIgnoreDelta),
                    _reportMiscData.PullContact(syncKey, reportIds, shouldIgnoreDelta),
                    _reportMiscData.PullVehicle(syncKey, reportIds, shouldIgnoreDelta)
                };

                // Property rows are pulled only when the Property table reports batch-pull
                // support; the other child pulls always run.
                var hasFeature = await _cacheManager.HasDataSyncFeatureAsync<Property>(Features.BatchPull);
                if (hasFeature)
                {
                    tasks.Add(_reportMiscData.PullProperty(syncKey, reportIds, shouldIgnoreDelta));
                }

                // The child pulls run concurrently. Awaiting WhenAll waits for all of them and
                // then rethrows the first failure, which the catch below handles.
                await Task.WhenAll(tasks);

                // A normal incremental pull ends here; the vehicle-owner contact backfill runs
                // only when the delta is ignored.
                if (!shouldIgnoreDelta)
                {
                    return;
                }

                //make sure we have the vehicle name for multiple vehicle.
                await FillVehicleData(syncKey);
            }
            catch (Exception e)
            {
                // Exceptions are dispatched by exact type name, so a subclass of DataSyncException
                // falls to the default branch. A DataSyncException is absorbed after updating
                // authentication state (Unauthorized clears authentication, ServerDown marks the
                // server unavailable), and the method then completes normally. Any other exception
                // is logged with context and rethrown.
                switch (e.GetType().Name)
                {
                    case nameof(DataSyncException):
                        var dataSyncException = e as DataSyncException;
                        if (dataSyncException.Type == DataSyncExceptionType.Unauthorized)
                        {
                            _authenticationManager.SetIsAuthenticated(false);
                        }

                        if (dataSyncException.Type == DataSyncExceptionType.ServerDown)
                        {
                            _authenticationManager.SetIsServerUnavailable(true, true);
                        }

                        break;
                    default:
                        Logger.Log(new Exception("Error pulling search data, check WebApi log for detailed error message", e));
                        throw;
                }
            }
        }

        /// <summary>
        /// Scans every cached vehicle, not only this citation's, and for each owner EntityId whose
        /// contact is not cached yet, pulls that contact with the delta ignored. The pulls are
        /// awaited one at a time.
        /// </summary>
        private async Task FillVehicleData(string syncKey)
        {
            var vehicleOwnerIds = _cacheManager.GetOfflineSyncTable<Vehicle>().Where(p => p.EntityId != null).Select(p => p.EntityId).ToList();
            if (vehicleOwnerIds?.Count > 0)
            {
                foreach (var ownerId in vehicleOwnerIds)
                {
                    Contact existingContact = _reportMiscData.GetContactById(ownerId.Value);
                    if (existingContact == null)
                    {
                        await _reportMiscData.PullContactById(syncKey, ownerId.Value, true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base class sync with the shared CacheStatus and the authentication manager,
        /// forwarding loadReportDetails.
        /// </summary>
        public Task LoadCitationAndData(bool loadReportDetails = true)
        {
            return Sync(() => CacheStatus, p => CacheStatus = p, _authenticationManager, loadReportDetails);
        }

        /// <summary>
        /// Finds the cached citation whose ReferenceId equals the given Guid and returns null when
        /// none is cached. The child rows are attached the same way as in
        /// RetrieveCitationDetailsFromSyncTables.
        /// </summary>
        public Portable.DTO.Citation.Citation GetCitationByReferenceId(Guid referenceId)
        {
            var citation = _cacheManager.GetOfflineSyncTable<Portable.DTO.Citation.Citation>().FirstOrDefault(p => p.ReferenceId == referenceId);
            // Report address, occurred date and narrative are attached only when the report row is
            // cached. The payment due date is looked up either way and stays null when it is absent.
            if (citation != null)
            {
                // Add report violations
                citation.ReportViolations = _cacheManager.GetOfflineSyncTable<ReportViolation>().Where(p => p.ReportId == citation.ReportId).ToList();

                // Can be null when report rows were never pulled, for example after a sync run
                // with loadReportDetails false.
                citation.Report = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.Report>().FirstOrDefault(p => p.ReportId == citation.ReportId);

                if (citation.Report != null)
                {
                    // Add report address
                    citation.Report.ReportAddress = _cacheManager.GetOfflineSyncTable<ReportAddress>().FirstOrDefault(p => p.ReportId == citation.ReportId);

                    // Add report date
                    citation.Report.OccurredDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == citation.ReportId && p.DateTypeId == ReportDateType.OccurredDate);

                    // Add report narrative
                    citation.Report.Narrative = _cacheManager.GetOfflineSyncTable<ReportNarrative>().FirstOrDefault(p => p.ReportId == citation.ReportId);
                }
                citation.PaymentDueDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == citation.ReportId && p.DateTypeId == ReportDateType.DueDate);
            }
            return citation;
        }

        /// <summary>
        /// Registers field definitions for the citation pages of every group in the citation
        /// module, so the report screens can read them later.
        /// </summary>
        private void LoadCitationFieldDef()
        {
            // Each group's Id is read with .Value, so a group with a null Id throws
            // InvalidOperationException.
            var allGroups = _reportUserData.GetAllGroupsForModule((int)ZenmerelModuleType.Citation);
            if (_fieldDefData.HasBatchSupport)
            {
                // Each group contributes its own list of seven requests, and SelectMany flattens
                // them into one list. Three groups therefore produce 21 requests, all sent in a
                // single SetFieldDefFields call.
                var fielddefList = allGroups.Select(x => new List<FieldDefFieldRequest>
                {
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.CitationReportMain, x.Id.Value, true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.Narrative, x.Id.Value, true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.DigitalMediaSingle, x.Id.Value, true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.EntityContactSingle, x.Id.Value, true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.CitationReportMain, x.Id.Value, true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.CitationReportMain, x.Id.Value, true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.VehicleSingle, x.Id.Value, true),
                }).SelectMany(x => x).ToList();
                _fieldDefData.SetFieldDefFields(fielddefList);
            }
            else
            {
                // Without batch support, each group's pages are registered through one call per
                // page, in the order below.
                foreach (var group in allGroups)
                {
                    // Load for report detail screen - the order here matters to synchronous 
                    // load to avoid HasValidEntry appearing in the current screen
                    _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.CitationReportMain, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.Narrative, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.DigitalMediaSingle, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.EntityContactSingle, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.CitationReportMain, group.Id.Value, true);
                    _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.CitationReportMain, group.Id.Value, true);
                }
            }
        }

        /// <summary>
        /// Builds the citation pull used by both sync paths: active citations issued by the current
        /// user and recorded on or after the start of today.
        /// </summary>
        private PullOperation GetCitationPullOperation()
        {
            // DateTime.Today is local midnight, so the formatted bound always carries a 00:00:00
            // time. The user Id is written straight into the filter text.
            string filterExpression = "(IsInactive = False and  fk_IssuingOfficer =  " + _reportUserData.GetUser().Id.ToString() +
                           " and  RecordDate >= Datetime(\""+ DateTime.Today.ToString("yyyy-MM-ddTHH:mm:ss") + "\"))";
            var pullOperation = new PullOperation()
            {
                DataType = typeof(Portable.DTO.Citation.Citation),
                FilterExpression = filterExpression

            };
            return pullOperation;
        }

        /// <summary>
        /// Pulls citations using the filter from GetCitationPullOperation and the default delta
        /// handling. A failure is logged with the filter expression and rethrown to the sync.
        /// </summary>
        private async Task PullCitation(string syncKey)
        {
            var query = GetCitationPullOperation().CreateSyncQueryOptions();

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<Portable.DTO.Citation.Citation>();
                await table.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception("Error pulling data from CitationTable, expression: '" + query.FilterExpression + "'", e));
                throw;
            }
        }

        /// <summary>
        /// Batch-pull description of report violations. It depends on the Citation pull through
        /// Citation.ReportId, and the {0} slot is left for the InOperatorFilterReplacement on
        /// fk_report as a Guid.
        /// </summary>
        private PullOperation GetReportViolationPullOperation()
        {
            return new PullOperation()
            {
                DataType = typeof(ReportViolation),
                FilterExpression = "({0}) and IsInactive = False",
                FilterReplacement = new InOperatorFilterReplacement("fk_report", typeof(System.Guid)),
                DependOn = typeof(Portable.DTO.Citation.Citation),
                DependOnProperty = nameof(Portable.DTO.Citation.Citation.ReportId),

            };
        }

        /// <summary>
        /// Pulls active violations for a list of report ids. A null or empty list returns at once
        /// without contacting the server.
        /// </summary>
        private async Task PullReportViolation(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
        {
            if (reportIdList == null || reportIdList.Count <= 0)
            {
                return;
            }
            var query = "({0}) and IsInactive = False";

            try
            {
                // Fills {0} with an in-condition on fk_Report built from every id, each formatted
                // with the Guid template. If this step throws, the log shows the unformatted
                // template.
                query = String.Format(query, BuildInConditionForQuery("fk_Report", reportIdList, "Guid(\"{0}\")", "\"),Guid(\""));
                var syncOption = new SyncQueryOptions()
                {
                    FilterExpression = query,
                };
                var table = _cacheManager.GetOfflineSyncTable<ReportViolation>();
                await table.PullAsync(syncKey, syncOption, shouldIgnoreDelta);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception("Error pulling data from ReportViolationTable, expression: '" + query + "'", e));
                throw;
            }
        }

        /// <summary>
        /// Loads the payment formula table from the server. Once the offline table holds any row,
        /// this returns early, so no refresh happens through this method.
        /// </summary>
        private async Task RetrieveFromServerAndInsertCitationPaymentFormulasIntoCache()
        {
            if (_dataClient.OfflineDB.Table<CitationPaymentFormula>().Any())
            {
                return;
            }
            WriteToCache(() => { _dataClient.OfflineDB.DeleteAll<CitationPaymentFormula>(); });
            string queryString = "/api/CitationPaymentFormula/GetAll";
            try
            {
                // Results are inserted only when the response has at least one row. A failure is
                // logged but not rethrown, so the surrounding sync continues without formulas.
                var response = await _dataClient.GetAsync<ResponseDTO<CitationPaymentFormula>>(queryString, true);
                if (response?.Results?.Count > 0)
                {
                    WriteToCache(() => { _dataClient.OfflineDB.InsertOrReplaceAll(response.Results); });

                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
        }

        /// <summary>
        /// Full citation sync. It pushes local changes, loads field definitions and payment
        /// formulas, then pulls citation data through the batch path or the sequential fallback.
        /// </summary>
        protected override async Task ExecuteSyncAsync(object state)
        {
            // A state that is not a bool, including null, counts as true, so report details load
            // by default.
            var loadReportDetails = state as bool? ?? true;
            string syncKey = "CitationSync";
            // Pending local changes are pushed before any pull in this method runs.
            await _cacheManager.PushOfflineSyncTables();

            LoadCitationFieldDef();
            // Get citation payment formula
            await RetrieveFromServerAndInsertCitationPaymentFormulasIntoCache();
            // The batch path is chosen when the Citation table reports batch-pull support. In that
            // path loadReportDetails has no effect.
            var hasFeature = await _cacheManager.HasDataSyncFeatureAsync<Portable.DTO.Citation.Citation>(Features.BatchPull);

            if (hasFeature)
            {
                var DateList = new List<ReportDateType>
                        {
                            ReportDateType.OccurredDate,
                            ReportDateType.DueDate
                        };
                List<PullOperation> pullOperations = new List<PullOperation>()
                {
                    GetCitationPullOperation(),
                    GetReportViolationPullOperation(),
                };
                // Every report, contact, vehicle and property operation is made dependent on
                // Citation.ReportId, so it follows the citations it is keyed by.
                var dependentType = typeof(Portable.DTO.Citation.Citation);
                var dependentProperty = "ReportId";
                var reportOperations = _reportMiscData.GetReportPullOperations(dependentType, dependentProperty, DateList);
                pullOperations.AddRange(reportOperations);
                var contactOperations = _reportMiscData.GetContactPullOperations(dependentType, dependentProperty);
                pullOperations.AddRange(contactOperations);
                var vehicleOperations = _reportMiscData.GetVehiclePullOperations(dependentType, dependentProperty);
                pullOperations.AddRange(vehicleOperations);
                var propertyOperations = _reportMiscData.GetPropertyPullOperations(dependentType, dependentProperty);
                pullOperations.AddRange(propertyOperations);
                // All operations go to the cache manager in one call, which is responsible for
                // running them in dependency order.
                await _cacheManager.PullOfflineSyncTables(syncKey, pullOperations);
            }
            else
            {
                // Get citations
                await PullCitation(syncKey);

                // Ids come from the whole cached Citation table, which may include citations
                // cached by earlier syncs as well as those just pulled.
                var listOfReportIdsFromCitations = _cacheManager.GetOfflineSyncTable<Portable.DTO.Citation.Citation>().Select(p => p.ReportId).ToList();

                if (listOfReportIdsFromCitations?.Count > 0)
                {
                    var reportViolationsTask = PullReportViolation(syncKey, listOfReportIdsFromCitations);

                    var signalTaskList = new List<Task>
                    {
                        reportViolationsTask,
                    };

                    // Only violations are pulled when loadReportDetails is false; the report
                    // detail tables are pulled only when it is true.
                    if (loadReportDetails)
                    {
                        var reportTask = _reportMiscData.PullReport(syncKey, listOfReportIdsFromCitations);
                        var reportAddressTask = _reportMiscData.PullReportAddress(syncKey, listOfReportIdsFromCitations);
                        var reportDateTask = _reportMiscData.PullReportDate(syncKey, listOfReportIdsFromCitations, new List<ReportDateType> { ReportDateType.OccurredDate, ReportDateType.DueDate });
                        var reportDigitalMediaTask = _reportMiscData.PullReportDigitalMedia(syncKey, listOfReportIdsFromCitations);
                        var reportNarrativeTask = _reportMiscData.PullReportNarrative(syncKey, listOfReportIdsFromCitations);
                        var contactTask = _reportMiscData.PullContact(syncKey, listOfReportIdsFromCitations);
                        var vehicleTask = _reportMiscData.PullVehicle(syncKey, listOfReportIdsFromCitations);

                        signalTaskList.Add(reportTask);
                        signalTaskList.Add(reportAddressTask);
                        signalTaskList.Add(reportDateTask);
                        signalTaskList.Add(reportDigitalMediaTask);
                        signalTaskList.Add(reportNarrativeTask);
                        signalTaskList.Add(contactTask);
                        signalTaskList.Add(vehicleTask);
                    }

                    // Runs only when at least one ReportId was found; an empty citation table ends
                    // the sync after the citation pull.
                    await Task.WhenAll(signalTaskList);
                }
            }
        }

        /// <summary>
        /// Returns the logged-in user's Id, or 1 when that Id is null.
        /// </summary>
        private int GetCurrentLoggedInOfficerId()
        {
            var user = _reportUserData.GetUser();
            if (user.Id != null)
                return (int)user.Id;

            return 1;
        }

        /// <summary>
        /// Returns every cached formula for the group and the listed violations, using one query
        /// per violation id. A repeated violation id adds its formulas twice. Any exception, such
        /// as a null list, is logged and yields an empty list.
        /// </summary>
        public List<CitationPaymentFormula> GetCitationPaymentFormulasFromCacheByGroupIdForViolations(int groupId, List<int> violationIds)
        {
            try
            {
                List<CitationPaymentFormula> citationPayemntFormulas = new List<CitationPaymentFormula>();
                foreach (var violationId in violationIds)
                {
                    var citationPayemntFormula = _dataClient.OfflineDB.Table<CitationPaymentFormula>().Where(p => p.ViolationId == violationId && p.GroupId == groupId).ToList();
                    if (citationPayemntFormula != null)
                    {
                        citationPayemntFormulas.AddRange(citationPayemntFormula);
                    }
                }
                return citationPayemntFormulas;
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return new List<CitationPaymentFormula> { };
            }
        }

        /// <summary>
        /// Queries the server by reference number across all groups (groupId=-1) as the current
        /// officer, then keeps only the results the user's groups can see. Any exception, including
        /// a null response, is logged and yields the results gathered so far, normally none.
        /// </summary>
        private async Task<List<CitationSearch>> SearchCitationsByReferenceNumberAsyncNewDto(string refNumberQueryText)
        {
            var cachedResponse = new ResponseDTO<CitationSearch>();
            var displayCitations = new List<CitationSearch>();
            try
            {
                Analytics.TrackEvent("Get Citation By Id");
                var citationParams = string.Format("/api/citation/?groupId=-1&referencenumber={0}&currentUserId={1}", refNumberQueryText, GetCurrentLoggedInOfficerId());
                cachedResponse = await _dataClient.GetAsync<ResponseDTO<CitationSearch>>(citationParams, true);
                // filter out users can not access to
                if (cachedResponse.Results != null)
                {
                    // A result is kept only when its GroupId matches the Id of one of the user's
                    // groups. GetAllGroups is called again for each result.
                    displayCitations.AddRange(cachedResponse.Results.Where(citationSearch =>
                             _reportUserData.GetAllGroups().Any(group => citationSearch.GroupId == group.Id)));
                }
                return displayCitations;
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return displayCitations;
            }

        }
        /// <summary>
        /// Extracts the reference number from a "type number" string and returns the CitationId of
        /// the first online match. It returns null when nothing can be extracted or nothing
        /// matches.
        /// </summary>
        public async Task<int?> FindCitationId(string reportTypeAndReferenceNumber)
        {
            int? citationId = null;

            string referenceNumber = GetReferenceNumberFromReportTypeRefNumberString(reportTypeAndReferenceNumber);

            if (String.IsNullOrEmpty(referenceNumber))
            {
                return null;
            }

            var citation = await SearchCitationsByReferenceNumberAsyncNewDto(referenceNumber);

            if (citation?.Count > 0)
            {
                citationId = citation[0].CitationId;
            }
            return citationId;
        }

        /// <summary>
        /// Returns the text after the last space. For "Local Ordinance 00100-200-11223344" the last
        /// space is at index 15 of the 34 characters, so Substring(16, 18) yields
        /// "00100-200-11223344". A string with no space yields an empty string, and a null string
        /// throws when Trim is called.
        /// </summary>
        public string GetReferenceNumberFromReportTypeRefNumberString(string reportTypeAndReferenceNumber)
        {
            string referenceNumber = string.Empty;

            // Split string into components
            // Report Type ReferenceNumber ie "Local Ordinance 00100-200-11223344"
            int index = reportTypeAndReferenceNumber.Trim().LastIndexOf(" ", StringComparison.Ordinal);

            // The length check requires at least one character after the space before taking the
            // substring.
            if (index != -1 && (reportTypeAndReferenceNumber.Length > (index + 1)))
            {
                // Grab the reference number for the for validation
                referenceNumber = reportTypeAndReferenceNumber.Substring(index + 1, reportTypeAndReferenceNumber.Length - (index + 1));
            }

            return referenceNumber;
        }

        /// <summary>
        /// Runs a filtered online search. It returns null both when the search finds nothing and
        /// when it fails; failures are only logged.
        /// </summary>
        public async Task<ResponseDTO<CitationSearch>> GetOnlineCitationSearchResultsByFilters(CitationRequest request)
        {
            try
            {
                Analytics.TrackEvent("Get Citations New API/Dto");
                var response = await _dataClient.GetAsync<ResponseDTO<CitationSearch>, CitationRequest>(request, CitationUrl);
                if (response.Results?.Count > 0)
                {
                    return response;
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            return null;
        }

        /// <summary>
        /// Decides from the first online match for a reference number whether the current user may
        /// read that citation. The permission is looked up for the match's group.
        /// </summary>
        public async Task<bool> UserCanReadCitation(string reportTypeAndReferenceNumber = null, string referenceNumber = null)
        {
            var searchReferenceNumber = string.Empty;

            if (reportTypeAndReferenceNumber != null)
            {
                searchReferenceNumber = GetReferenceNumberFromReportTypeRefNumberString(reportTypeAndReferenceNumber);
            }

            // When both arguments are given, the plain referenceNumber overrides the one parsed
            // from the combined string.
            if (referenceNumber != null)
            {
                searchReferenceNumber = referenceNumber;
            }

            if (!String.IsNullOrEmpty(searchReferenceNumber))
            {
                var result = await SearchCitationsByReferenceNumber(searchReferenceNumber);

                // Item3 is set only when a match was found; Item1 is the match's GroupId and Item2
                // is its Recorder.
                if (result != null && result.Item3)
                {
                    var user = _reportUserData.GetUser();

                    // Check if the logged in user has "Read" - "Own" and "Other" permission then return true
                    var permission = _reportUserData.GetUserRolePermission(ZenmerelModuleType.Citation, result.Item1);

                    // A missing permission, or one without the reader flag, denies access.
                    if (permission == null || !permission.IsReader)
                    {
                        return false;
                    }

                    if (permission.IsReader || result.Item2 == user.Id)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Packs the first online match as (GroupId, Recorder, true). It returns null, not a false
        /// tuple, when nothing matches.
        /// </summary>
        private async Task<Tuple<int, int, bool>> SearchCitationsByReferenceNumber(string refNumber)
        {
            Analytics.TrackEvent("Search Citations By Ref New API/Dto");
            Tuple<int, int, bool> tupleReturn = null;
            var citation = await SearchCitationsByReferenceNumberAsyncNewDto(refNumber);
            if (citation?.Count > 0)
            {
                tupleReturn = new Tuple<int, int, bool>(citation[0].GroupId, citation[0].Recorder, true);
            }
            return tupleReturn;
        }

        /// <summary>
        /// Searches the offline database with raw SQL over Citation joined to Report. Each hit is
        /// then rebuilt from the sync tables with its child rows attached. Any exception is logged,
        /// and the citations built so far are returned.
        /// </summary>
        public async Task<List<Portable.DTO.Citation.Citation>> GetOfflineCitationSearchResultsByFilters(CitationRequest request)
        {
            var resultsList = new List<Portable.DTO.Citation.Citation>();

            try
            {
                Analytics.TrackEvent("Get Offline Search Citations");

                var query = new StringBuilder();
                var queryArgs = new List<object>();
                // The inner join drops citations whose Report row is not cached.
                query.Append(" SELECT [Citation].*, [Report].IsInactive FROM [Citation]");
                query.Append("  INNER JOIN [Report] ON [Report].id = [Citation].ReportId");

                if (!string.IsNullOrWhiteSpace(request.ReferenceNumber))
                {
                    UpdateSearchOfflineCitationReportsQueryWithReferenceNumber(request.ReferenceNumber.ToString(), ref query, queryArgs);
                }
                else
                {
                    UpdateSearchOfflineCitationReportsQueryWithoutReferenceNumber(request, ref query);
                }

                // Query results are ordered newest first by RecordDate, and that order carries
                // into the returned list.
                var citations = _dataClient.OfflineDB.Query<Portable.DTO.Citation.Citation>(query.ToString(), queryArgs.ToArray()).OrderByDescending(d => d.RecordDate).ToList();
                foreach (var citation in citations)
                {
                  // Each citation is rebuilt on the thread pool, one at a time. A citation no
                  // longer found in the sync table is skipped.
                  var result = await Task.Run(() => RetrieveCitationDetailsFromSyncTables(citation.CitationId));
                    
                  if (result != null)
                  {
                      resultsList.Add(result);
                  }
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            return resultsList;
        }

        /// <summary>
        /// Adds a reference-number filter with two ? placeholders, so the value is added to
        /// queryArgs twice. All-digit input such as "1234" is matched against TrackingNumber (cast
        /// to text) or OfflineMobileNumber; other input is matched against ReferenceNumber or
        /// OfflineMobileNumber. Both branches use substring LIKE matching.
        /// </summary>
        private void UpdateSearchOfflineCitationReportsQueryWithReferenceNumber(string referenceNumber, ref StringBuilder query, List<object> queryArgs)
        {
            bool result = int.TryParse(referenceNumber, out var intValue);
            if (result)
            {
                query.Append(" WHERE (([Report].TrackingNumber IS NOT NULL AND CAST([Report].TrackingNumber AS TEXT) LIKE '%' || ? || '%')");
                query.Append("  OR ([Report].OfflineMobileNumber IS NOT NULL AND [Report].OfflineMobileNumber LIKE '%' || ? || '%'))");
            }
            else
            {
                query.Append(" WHERE (([Report].ReferenceNumber IS NOT NULL AND [Report].ReferenceNumber LIKE '%' || ? || '%')");
                query.Append("  OR ([Report].OfflineMobileNumber IS NOT NULL AND [Report].OfflineMobileNumber LIKE '%' || ? || '%'))");
            }
            queryArgs.Add(referenceNumber);
            queryArgs.Add(referenceNumber);
        }

        /// <summary>
        /// Adds filters for officer, active status, date window, location and group. The values are
        /// formatted directly into the SQL text.
        /// </summary>
        private void UpdateSearchOfflineCitationReportsQueryWithoutReferenceNumber(CitationRequest request, ref StringBuilder query)
        {
            // An officer id that is missing or not positive falls back to the logged-in user.
            var officerId = request.SearchOfficerId == null || request.SearchOfficerId <= 0 ? _reportUserData.GetUser().Id : request.SearchOfficerId;

            query.AppendFormat(" WHERE IssuingOfficerId = {0}", officerId.ToString());

            // A null or false IncludeDeletedInSearchResults adds the active-report filter; only
            // true leaves inactive reports in the results.
            var shouldShowDeleted = request.IncludeDeletedInSearchResults == null ? true : !(bool)request.IncludeDeletedInSearchResults;

            if (shouldShowDeleted)
            {
                query.Append(" AND [Report].IsInactive = 0  ");
            }

            // Without explicit bounds, the window is the last two days up to now.
            var defaultStart = request.Start ?? DateTime.Now.AddDays(-2);
            var defaultEnd = request.End ?? DateTime.Now;
            // The bounds are written as tick counts, so the comparison relies on RecordDate being
            // stored as ticks in the offline database.
            query.AppendFormat(" AND [Citation].RecordDate >= '{0}' ", defaultStart.Ticks.ToString());
            query.AppendFormat(" AND [Citation].RecordDate <= '{0}' ", defaultEnd.Ticks.ToString());

            // Location filtering keeps reports that have at least one cached address with that
            // LocationId.
            if (request.LocationId != null && request.LocationId > 0)
            {
                query.AppendFormat(" AND EXISTS(SELECT NULL FROM [ReportAddress] WHERE [Report].id = [ReportAddress].ReportId AND [ReportAddress].LocationId = {0}) ", request.LocationId.ToString());
            }

            if (request.GroupId != null && request.GroupId > 0)
            {
                query.AppendFormat(" AND [Report].GroupId = {0}", request.GroupId.ToString());
            }
        }

        /// <summary>
        /// Finds the cached citation by CitationId and attaches its violations, report, and due
        /// date, plus the address, occurred date and narrative when the report row is cached. It
        /// returns null when the citation is not cached.
        /// </summary>
        public Portable.DTO.Citation.Citation RetrieveCitationDetailsFromSyncTables(int citationId)
        {
            var citation = _cacheManager.GetOfflineSyncTable<Portable.DTO.Citation.Citation>().FirstOrDefault(p => p.CitationId == citationId);
            if (citation != null)
            {
                // Add report violations
                citation.ReportViolations = _cacheManager.GetOfflineSyncTable<ReportViolation>().Where(p => p.ReportId == citation.ReportId).ToList();

                citation.Report = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.Report>().FirstOrDefault(p => p.ReportId == citation.ReportId);

                if (citation.Report != null)
                {
                    // Add report address
                    citation.Report.ReportAddress = _cacheManager.GetOfflineSyncTable<ReportAddress>().FirstOrDefault(p => p.ReportId == citation.ReportId);

                    // Add report date
                    citation.Report.OccurredDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == citation.ReportId && p.DateTypeId == ReportDateType.OccurredDate);

                    // Add report narrative
                    citation.Report.Narrative = _cacheManager.GetOfflineSyncTable<ReportNarrative>().FirstOrDefault(p => p.ReportId == citation.ReportId);
                }
                citation.PaymentDueDate = _cacheManager.GetOfflineSyncTable<ReportDate>().FirstOrDefault(p => p.ReportId == citation.ReportId && p.DateTypeId == ReportDateType.DueDate);
            }
            return citation;
        }

        /// <summary>
        /// Pulls one active citation by server ID. A failure is logged with the filter and
        /// rethrown, so PullSingleCitationAndData's handler decides what happens next.
        /// </summary>
        private async Task PullCitationById(string syncKey, int citationId, bool shouldIgnoreDelta = false)
        {
            string filterExpression = "IsInactive = False AND ID = " + citationId.ToString();

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<Portable.DTO.Citation.Citation>();
                var query = new SyncQueryOptions()
                {
                    FilterExpression = filterExpression
                };
                await table.PullAsync(syncKey, query, shouldIgnoreDelta);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception("Error pulling data for Search result item from CitationTable, expression: '" + filterExpression + "'", e));
                throw;
            }
        }
    }
}
