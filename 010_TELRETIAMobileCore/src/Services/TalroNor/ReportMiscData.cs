/*
 * Gathers report, contact, vehicle and property data services behind one interface and mostly
 * forwards calls to them. Its own work is LoadReportData. This hands four feature flags to the
 * base class's Sync as a tuple, together with a getter and setter for the static CacheStatus.
 * ExecuteSyncAsync unpacks the flags and waits until each enabled feature's cache has loaded. It
 * then collects report ids from those features' local tables and pulls report, address, date,
 * media, narrative, contact and vehicle data in parallel under one sync key. Property data is
 * exposed here but is not part of that sync.
 */
using Newtonsoft.Json;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class ReportMiscData : BaseData, IReportMiscData
    {
        private readonly IReportData _reportData;
        private readonly IContactData _contactData;
        private readonly IVehicleData _vehicleData;
        private readonly ICacheManager _cacheManager;
        /// <summary>
        /// Static, so the status is shared by all instances and can be read without one, in the
        /// same way this class reads the other data classes' statuses.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }
        private readonly global::Common.Mobile.Core.IAuthenticationManager _authenticationManager;
        private readonly IDataClient _dataClient;
        private readonly IPropertyData _propertyData;

        public ReportMiscData(IReportData reportData, IContactData contactData, IVehicleData vehicleData, ICacheManager cacheManager, global::Common.Mobile.Core.IAuthenticationManager authenticationManager, IDataClient dataClient, IPropertyData propertyData)
        {
            _reportData = reportData;
            _contactData = contactData;
            _vehicleData = vehicleData;
            _cacheManager = cacheManager;
            _authenticationManager = authenticationManager;
            _dataClient = dataClient;
            _propertyData = propertyData;
        }

        #region REPORT
        /// <summary>
        /// This region forwards each call unchanged to IReportData.
        /// </summary>
        public PullOperation[] GetReportPullOperations(Type dependOn = null, string dependOnProperty = null, List<ReportDateType> dateTypeList = null)
        {
            return _reportData.GetReportPullOperations(dependOn, dependOnProperty, dateTypeList);
        }

        public async Task PullReport(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            await _reportData.PullReport(syncKey, reportIds, shouldIgnoreDelta);
        }

        public async Task PullReportAddress(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            await _reportData.PullReportAddress(syncKey, reportIds, shouldIgnoreDelta);
        }

        /// <summary>
        /// Unlike the IReportData method, reportDateTypes has no default here, so callers must pass
        /// a list or null explicitly.
        /// </summary>
        public async Task PullReportDate(string syncKey, List<Guid> reportIds, List<ReportDateType> reportDateTypes, bool shouldIgnoreDelta = false)
        {
            await _reportData.PullReportDate(syncKey, reportIds, reportDateTypes, shouldIgnoreDelta);
        }
        
        public async Task PullReportDigitalMedia(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            await _reportData.PullReportDigitalMedia(syncKey, reportIds, shouldIgnoreDelta);
        }
        
        public async Task PullReportNarrative(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            await _reportData.PullReportNarrative(syncKey, reportIds, shouldIgnoreDelta);
        }

		public TELRETIA.Dto.Report GetReportFromServerById(string reportId)
		{
			return _reportData.GetReportFromServerById(reportId);
		}

		public async Task<SubmitReportResponse> SubmitReport(Guid reportId, ReportType reportType, int? reviewSet = null)
		{
			var result = await _reportData.SubmitReport(reportId, reportType, reviewSet);
			return result;
		}
		#endregion

		#region CONTACT
		public PullOperation[] GetContactPullOperations(Type dependOn = null, string dependOnProperty = null)
        {
            return _contactData.GetContactPullOperations(dependOn, dependOnProperty);
        }
        
        public async Task PullContact(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            await _contactData.PullContact(syncKey, reportIds, shouldIgnoreDelta);
        }

        public Portable.DTO.Contact.Contact GetContactById(int ownerId)
        {
            return _contactData.GetContactById(ownerId);
        }

        public async Task PullContactById(string syncKey, int ownerId, bool shouldIgnoreDelta)
        {
            await _contactData.PullContactById(ownerId, shouldIgnoreDelta);
        }
        #endregion

        #region VEHICLE
        public PullOperation[] GetVehiclePullOperations(Type dependOn = null, string dependOnProperty = null)
        {
            return _vehicleData.GetVehiclePullOperations(dependOn, dependOnProperty);
        }

        public async Task PullVehicle(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            await _vehicleData.PullVehicle(syncKey, reportIds, shouldIgnoreDelta);
        }
        #endregion

        #region PROPERTY
        public PullOperation[] GetPropertyPullOperations(Type dependOn = null, string dependOnProperty = null)
        {
            return _propertyData.GetPropertyPullOperations(dependOn, dependOnProperty);
        }

        public async Task PullProperty(string syncKey, List<Guid> reportIds, bool shouldIgnoreDelta = false)
        {
            await _propertyData.PullProperty(syncKey, reportIds, shouldIgnoreDelta);
        }
        #endregion

        /// <summary>
        /// The flags choose which features' caches to wait for and whose report ids to pull. They
        /// travel as a tuple because ExecuteSyncAsync receives its state as object.
        /// </summary>
        public Task LoadReportData(bool hasCaseReport, bool hasCitation, bool hasBolo, bool hasPassDownLog)
        {
            return Sync(() => CacheStatus, p => CacheStatus = p, _authenticationManager, (hasCaseReport, hasCitation, hasBolo, hasPassDownLog));
        }

        /// <summary>
        /// This class keeps no feature flags of its own, so there is nothing to clear.
        /// </summary>
        public override void ClearFeatureFlags()
        {
            
        }
        protected override async Task ExecuteSyncAsync(object state)
        {
            // The cast requires exactly a (bool, bool, bool, bool) tuple, which is what
            // LoadReportData packs. Any other state throws InvalidCastException.
            var (hasCaseReport, hasCitation, hasBolo, hasPassDownLog) = ((bool, bool, bool, bool))state;
            // Must finish before GetReportIds, because the ids are read from the tables that those
            // caches fill.
            await EnsureCacheComplete(hasCaseReport, hasCitation, hasBolo, hasPassDownLog);

            var reportIds = GetReportIds(hasCaseReport, hasCitation, hasBolo, hasPassDownLog);

            // With no ids from the enabled features, no pull is made.
            if (reportIds.Any())
            {
                // All seven pulls share this one sync key.
                var syncKey = "ReportSync";

                // Only these four date types are pulled for report dates.
                var reportDateTypes = new List<ReportDateType>
                {
                    ReportDateType.DateReported,
                    ReportDateType.OccurredDate,
                    ReportDateType.IncidentOccurredBefore,
                    ReportDateType.ApprehensionTime
                };

                // Each pull starts as the list is built, so all seven run concurrently rather than
                // one after another.
                var syncList = new List<Task>
                {
                    PullReport(syncKey, reportIds),
                    PullReportAddress(syncKey, reportIds),
                    PullReportDate(syncKey, reportIds, reportDateTypes),
                    PullReportDigitalMedia(syncKey, reportIds),
                    PullReportNarrative(syncKey, reportIds),
                    PullContact(syncKey, reportIds),
                    PullVehicle(syncKey, reportIds)
                };

                // Waits for every pull. If any pull fails, its rethrown exception surfaces here
                // after all have finished.
                await Task.WhenAll(syncList);
            }
        }

        /// <summary>
        /// Polls every 100 ms until each enabled feature's cache reports CompletedSuccessfully. It
        /// throws as soon as any enabled one reports CompletedFailed. No time limit applies, so a
        /// status that never reaches either value keeps the loop waiting.
        /// </summary>
        private async Task EnsureCacheComplete(bool hasCaseReport, bool hasCitation, bool hasBolo, bool hasPassDownLog)
        {
            while (IsCacheNotCompleted(hasCaseReport, hasCitation, hasBolo, hasPassDownLog))
            {
                if (HasCachingFailed(hasCaseReport, hasCitation, hasBolo, hasPassDownLog, out var error))
                    throw new InvalidOperationException(error);

                await Task.Delay(100);
            }
        }

        /// <summary>
        /// Returns false at once when all flags are false. Otherwise it stays true while any
        /// enabled feature has not completed successfully.
        /// </summary>
        private bool IsCacheNotCompleted(bool hasCaseReport, bool hasCitation, bool hasBolo, bool hasPassDownLog)
        {
            return (hasCaseReport && CaseReportData.CacheStatus != CacheStatus.CompletedSuccessfully) ||
                   (hasCitation && CitationData.CacheStatus != CacheStatus.CompletedSuccessfully) ||
                   (hasBolo && BoloData.CacheStatus != CacheStatus.CompletedSuccessfully) ||
                   (hasPassDownLog && PassDownLogData.CacheStatus != CacheStatus.CompletedSuccessfully);
        }

        /// <summary>
        /// All four checks run, so when several features have failed, the message of the last one
        /// checked is reported, for example Passdown Log over Bolo.
        /// </summary>
        private bool HasCachingFailed(bool hasCaseReport, bool hasCitation, bool hasBolo, bool hasPassDownLog, out string error)
        {
            error = null;

            if (hasCaseReport && CaseReportData.CacheStatus == CacheStatus.CompletedFailed)
            {
                error = "Case Report cache failed to load";
            }

            if (hasCitation && CitationData.CacheStatus == CacheStatus.CompletedFailed)
            {
                error = "Citation cache failed to load";
            }

            if (hasBolo && BoloData.CacheStatus == CacheStatus.CompletedFailed)
            {
                error = "Bolo cache failed to load";
            }

            if (hasPassDownLog && PassDownLogData.CacheStatus == CacheStatus.CompletedFailed)
            {
                error = "Passdown Log cache failed to load";
            }

            return error != null;
        }

        /// <summary>
        /// The lists are concatenated without removing duplicates, so an id found under two
        /// features is pulled twice in the same id list.
        /// </summary>
        private List<Guid> GetReportIds(bool hasCaseReport, bool hasCitation, bool hasBolo, bool hasPassDownLog)
        {
            var caseReportIds = GetCaseReportIds(hasCaseReport);
            var citationReportIds = GetCitationReportIds(hasCitation);
            var boloReportIds = GetBoloReportIds(hasBolo);
            var passDownLogCaseReportIds = GetPassDownLogCaseReportIds(hasPassDownLog);

            var reportIds = caseReportIds
                .Concat(citationReportIds)
                .Concat(boloReportIds)
                .Concat(passDownLogCaseReportIds)
                .ToList();

            return reportIds;
        }

        /// <summary>
        /// Reads the offline SQLite database directly and keeps only entries of case report type.
        /// ReportId is stored as a string, and Guid.Parse throws FormatException on a malformed
        /// value, which fails the whole sync. This is the only source here that removes duplicates.
        /// </summary>
        private List<Guid> GetPassDownLogCaseReportIds(bool hasPassDownLog)
        {
            if (!hasPassDownLog)
                return new List<Guid>();

            return _dataClient.OfflineDB.Table<Portable.DTO.PassDownLog.PassDownLog>()
                .Where(x => x.Type == Common.Enums.ReportType.CaseReport)
                .Select(x => Guid.Parse(x.ReportId)).Distinct().ToList();
        }

        /// <summary>
        /// Bolo ids also come straight from the offline SQLite database, whereas citation and case
        /// report ids come from the cache manager's sync tables.
        /// </summary>
        private List<Guid> GetBoloReportIds(bool hasBolo)
        {
            if (!hasBolo)
                return new List<Guid>();

            return _dataClient.OfflineDB.Table<Portable.DTO.Bolo.Bolo>()
                .Select(p => p.ReportId)
                .ToList();
        }

        /// <summary>
        /// Takes every citation row's ReportId, with no filter on type or state.
        /// </summary>
        private List<Guid> GetCitationReportIds(bool hasCitation)
        {
            if (!hasCitation)
                return new List<Guid>();

            return _cacheManager.GetOfflineSyncTable<Portable.DTO.Citation.Citation>()
                .Select(p => p.ReportId)
                .ToList();
        }

        /// <summary>
        /// Takes every case report row's ReportId, with no filter on type or state.
        /// </summary>
        private List<Guid> GetCaseReportIds(bool hasCaseReport)
        {
            if (!hasCaseReport)
                return new List<Guid>();

            return _cacheManager.GetOfflineSyncTable<Portable.DTO.CaseReport.CaseReport>()
                .Select(p => p.ReportId)
                .ToList();
        }
    }
}
