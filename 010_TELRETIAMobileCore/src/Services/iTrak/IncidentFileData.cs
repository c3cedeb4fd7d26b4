/*
 * Handles incident-file records for a mobile client. It searches them online through the data
 * client against a REST endpoint and offline with SQL against the local database, builds new
 * unsaved incident files and narratives, and syncs the cached offline tables with the server.
 * During sync, pending local changes are pushed first and incident files are pulled. The
 * incident-file ids now in the local table then drive pulls of the linked daily logs, digital
 * media, narratives and participants, and the participant step goes on to pull personnel, contacts
 * and subjects by person id. PullIncidentFileById runs the same chain for one record and maps
 * unauthorized and server-down sync errors onto the authentication manager. CacheStatus is static,
 * so every instance shares one value.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using iTrak.Mobile.DTO.IncidentFile;
using Microsoft.AppCenter.Analytics;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using Shiny;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public class IncidentFileData : BaseData, IIncidentFileData
    {
        /// <summary>
        /// Static, so one status is shared by every instance. LoadIncidentFileAndData hands its
        /// getter and setter to the base Sync call.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public const string IncidentFileUrl = "/api/v1/IncidentFile";
        public const string PersonUrl = "/api/v1/Person";

        public const string NarrativeMetaData = "StickNote, ,0,0";

        private readonly IAuthenticationManager _authenticationManager;
        private readonly ICacheManager _cacheManager;
        private readonly IUserData _userData;
        private readonly IDataClient _dataClient;

        public IncidentFileData(IAuthenticationManager authenticationManager,
                                ICacheManager cacheManager,
                                IUserData userData,
                                IDataClient dataClient)
        {
            _authenticationManager = authenticationManager;
            _cacheManager = cacheManager;
            _userData = userData;
            _dataClient = dataClient;
        }

        /// <summary>
        /// Passes accessors rather than a value so the base class can both read and update the
        /// shared CacheStatus. The incident-specific work is the ExecuteSyncAsync override further
        /// down.
        /// </summary>
        public Task LoadIncidentFileAndData()
        {
            return Sync(() => CacheStatus,
                        p => CacheStatus = p,
                        _authenticationManager);
        }

        /// <summary>
        /// Returns the server's results only when the list is non-null and non-empty. Otherwise it
        /// returns a new empty list, so callers never receive null. Any exception, including one
        /// from a null response, is logged and swallowed, which also yields an empty list.
        /// </summary>
        public async Task<List<IncidentFile>> SearchIncidentFilesWithOptions(IncidentFileRequest request)
        {
			try
			{
                Analytics.TrackEvent("Search Incident Files");

                var response = await _dataClient.GetAsync<Response<IncidentFile>, IncidentFileRequest>(request, IncidentFileUrl);
                if (response.Results != null && response.Results.Count > 0)
                {
                    return response.Results;

                }
			}
			catch (Exception ex)
			{
                Logger.Log(ex);
			}

			return new List<IncidentFile>();
        }
        
        /// <summary>
        /// Builds a raw SQL query limited to an OccurredDate window and runs it against the local
        /// database. On any exception it logs and returns whatever was added, which is an empty
        /// list because AddRange is the last step in the try.
        /// </summary>
        public List<IncidentFile> SearchOfflineIncidentFilesWithOptions(IncidentFileRequest request)
        {
            var incidentFiles = new List<IncidentFile>();
			try
			{
                Analytics.TrackEvent("Get Offline Search Incident Files");

                var query = new StringBuilder();
                query.Append(" SELECT [IncidentFile].* FROM [IncidentFile]");

                UpdateSearchOfflineIncidentFileQuery(request, ref query);

                // Sorting by RecordDate, newest first, happens in memory after the query, not in
                // the SQL.
                var results = _dataClient.OfflineDB.Query<IncidentFile>(query.ToString(), 0)
                                                   .OrderByDescending(d => d.RecordDate)
                                                   .ToList();

                incidentFiles.AddRange(results);
            }
			catch (Exception ex)
			{
                Logger.Log(ex);
			}

            return incidentFiles;
        }

        /// <summary>
        /// Unlike the incident-file search, failures here are logged and then rethrown to the
        /// caller.
        /// </summary>
        public async Task<List<Person>> SearchParticipantsAsync(PersonType personType, string searchTerm = null)
        {
            try
            {
                // A null or blank term, or one shorter than three characters, returns an empty
                // list without any network call. For example, "ab" returns empty, while "abc" is
                // sent to the FindByName endpoint.
                if (string.IsNullOrWhiteSpace(searchTerm) || searchTerm.Length < 3)
                {
                    return new List<Person>();
                }

                var response = await _dataClient.GetAsync<Response<Person>>($"{PersonUrl}/FindByName?nameLookFor={searchTerm}&personType={personType.ToString()}", true);
                // The server results are filtered again locally, keeping only the requested person
                // type. A null response gives an empty list.
                return response?.Results.Where(x => x.PersonType == personType).ToList() ?? new List<Person>();
            }
            catch (Exception e)
            {
                Logger.Log(e);
                throw;
            }
        }
        
        /// <summary>
        /// Looks only in the cached offline sync table and returns null when no row has this id.
        /// </summary>
        public IncidentFile GetSyncTableIncidentFileById(Guid incidentFileId)
        {
            var incidentFile = _cacheManager.GetOfflineSyncTable<IncidentFile>().FirstOrDefault(p => p.IncidentFileId == incidentFileId);

            return incidentFile;
        }
        
        public IncidentFileNarrative GetSyncTableIncidentFileNarrativeById(Guid incidentFileNarrativeId)
        {
            // Narratives are keyed by MultiNoteId, not by the incident file they belong to. That
            // link is HostRecordId.
            var incidentFileNarrative = _cacheManager.GetOfflineSyncTable<IncidentFileNarrative>()
                                                     .FirstOrDefault(p => p.MultiNoteId == incidentFileNarrativeId);

            return incidentFileNarrative;
        }

        /// <summary>
        /// The filter restricts the pull to the single active record. The third argument of
        /// PullIncidentFile is passed as true so the delta is ignored and the record is fetched
        /// even if an earlier sync already covered it.
        /// </summary>
        public async Task PullIncidentFileById(Guid incidentFileId)
        {
            var query = $"IsInactive = False and IncidentFileId = \"{incidentFileId}\"";
            var syncKey = "IncidentFileSync";
            try
            {
                // The incident file must be pulled first. PullIncidentFileDailyLogs reads the
                // DailyLogId from the locally cached IncidentFile row and does nothing if that row
                // is absent.
                await PullIncidentFile(syncKey, query, true);
                await PullIncidentFileDigitalMedia(syncKey, new List<Guid> { incidentFileId });
				await PullIncidentFileDailyLogs(syncKey, new List<Guid> { incidentFileId });
				await PullIncidentFileNarratives(syncKey, new List<Guid> { incidentFileId });
				await PullIncidentFileParticipants(syncKey, new List<Guid> { incidentFileId });
            }
            catch (DataSyncException dataSyncException)
                when (dataSyncException.Type == DataSyncExceptionType.Unauthorized)
            {
                _authenticationManager
                    .SetIsAuthenticated(false);
            }
            catch (DataSyncException dataSyncException)
                when (dataSyncException.Type == DataSyncExceptionType.ServerDown)
            {
                _authenticationManager
                    .SetIsServerUnavailable(true, true);
            }
            catch (Exception e)
            {
                // Any other failure is logged again with the single-record filter attached and
                // then propagated.
                Logger.Log(new Exception($"Error pulling data for Search result item from IncidentFileTable, expression: '{query}'", e));
                throw;
            }
        }

        public IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : class, ISynchronizable, new()
        {
            return _cacheManager.GetOfflineSyncTable<TOfflineSyncTable>();
        }

        /// <summary>
        /// Creates an unsaved, temporary incident file for the property with every timestamp set to
        /// now. It also generates a brand-new daily log id and marks that daily log closed by the
        /// current user with action "Incident", so the incident gets its own companion log. If
        /// there is no department, both department GUIDs stay null.
        /// </summary>
        public IncidentFile NewIncidentFile(Property property)
        {
            var user = _userData.GetUser();
            var department = _userData.GetDepartment();
            var incidentFile = new IncidentFile
            {
                Recorder = user.UserName,
                CreatedBy = user.UserName,
                OccurredDate = DateTime.Now,
                CreatedDate = DateTime.Now,
                Status = IncidentFileStatuses.Open,
				ReportedDate = DateTime.Now,
                Property = property.Name,
                PropertyGUID = property.Id,
                DailyLogId = Guid.NewGuid(),
                DepartmentGUID = department?.Id,
                DailyLogOccurredDate = DateTime.Now,
                DailyLogStatus = DailyLogStatuses.Closed,
                DailyLogClosedDate = DateTime.Now,
                DailyLogAction = "Incident",
                DailyLogClosedBy = user.UserName,
                DailyLogDepartmentGUID = department?.Id,
                IsTemporary = true,
            };

            return incidentFile;
        }
        /// <summary>
        /// Unlike the property overload, this links to the existing daily log's id and number
        /// instead of creating a new one. It copies occurrence dates, location, reference and
        /// synopsis from that log, while creation and reported dates are now. copyMedia is only
        /// stored on the record for later use.
        /// </summary>
        public IncidentFile NewIncidentFile(DailyLog dailyLog, bool copyMedia = false)
        {
            var user = _userData.GetUser();
            var incidentFile = new IncidentFile
            {
                Recorder = user.UserName,
                CreatedBy = user.UserName,
                OccurredDate = dailyLog.OccurredDate,
                OccurredTillDate = dailyLog.EndDate,
                CreatedDate = DateTime.Now,
                Status = IncidentFileStatuses.Open,
				ReportedDate = DateTime.Now,
                DailyLogId = dailyLog.DailyLogId,
                DailyLogNumber = dailyLog.Number,
                PropertyGUID = dailyLog.PropertyGUID,
                Property = dailyLog.Property,
                DepartmentGUID = dailyLog.DepartmentGUID,
                Location = dailyLog.Location,
                SubLocation = dailyLog.SubLocation,
                Reference = dailyLog.Reference,
                Synopsis = dailyLog.Synopsis,
                IsTemporary = true,
                CopyMedia = copyMedia
            };

            return incidentFile;
        }

        /// <summary>
        /// HostRecordId ties the narrative to its incident file. GetIncidentFileNarratives and
        /// PullIncidentFileNarratives both filter on that field.
        /// </summary>
        public IncidentFileNarrative NewIncidentFileNarrative(Guid incidentFileId)
        {
            var user = _userData.GetUser();

            var incidentFileNarrative = new IncidentFileNarrative
            {
                Recorder = user.UserName,
                CreatedBy = user.UserName,
                HostRecordId = incidentFileId,
                DateCreated = DateTime.Now,
                RecordDate = DateTime.Now,
            };

            return incidentFileNarrative;
        }
        
        /// <summary>
        /// ParentId is compared as a string, so callers pass the ids in string form, unlike the
        /// Guid-based overloads below. Inactive rows are excluded, and an empty argument list
        /// returns an empty list.
        /// </summary>
        public List<IncidentFileDigitalMedia> GetIncidentFileDigitalMedia(params string[] incidentFileIds)
        {
            var digitalMedias = _dataClient.OfflineDB.Table<IncidentFileDigitalMedia>()
                                    .Where(x => incidentFileIds.Contains(x.ParentId) && !x.IsInactive)
                                    .ToList();

            return digitalMedias;
        }
        
        public List<IncidentFileNarrative> GetIncidentFileNarratives(params Guid[] incidentFileIds)
        {
            var narratives = _dataClient.OfflineDB.Table<IncidentFileNarrative>()
                                        .Where(x => incidentFileIds.Contains(x.HostRecordId) && !x.IsInactive)
                                        .ToList();

            return narratives;
        }

		public List<IncidentFileParticipant> GetIncidentFileParticipants(params Guid[] incidentFileIds)
		{
			var participants = _dataClient.OfflineDB.Table<IncidentFileParticipant>()
										.Where(x => incidentFileIds.Contains(x.IncidentFileGuid) && !x.IsInactive)
										.ToList();

			return participants;
		}

        #region Localized Methods

        /// <summary>
        /// Local changes are pushed before pulling so edits made offline reach the server before
        /// the cache is refreshed. The incident-file pull passes no filter and keeps delta
        /// tracking.
        /// </summary>
        protected override async Task ExecuteSyncAsync(object state)
        {
            var syncKey = "IncidentFileSync";

            await _cacheManager.PushOfflineSyncTables();
            await PullIncidentFile(syncKey, shouldIgnoreDelta: false);
            // The ids come from the whole cached IncidentFile table, not just the rows returned by
            // this pull. As a result, children of every cached file are refreshed.
            var incidentFileIds = _cacheManager.GetOfflineSyncTable<IncidentFile>()
                                               .Select(p => p.IncidentFileId)
                                               .ToList();
            // If the cache holds no incident files, all child pulls are skipped.
            if (incidentFileIds?.Count > 0)
            {
                await PullIncidentFileDailyLogs(syncKey, incidentFileIds);
                await PullIncidentFileDigitalMedia(syncKey, incidentFileIds);
                await PullIncidentFileNarratives(syncKey, incidentFileIds);
                await PullIncidentFileParticipants(syncKey, incidentFileIds);
            }
        }

        private async Task PullIncidentFileDigitalMedia(string syncKey, List<Guid> incidentFileIds)
        {
            // Built before the try so the catch can include it in the log. For example, ids A and
            // B give "ParentID=(A;B)".
            var incidentFileIdFilter = $"ParentID=({string.Join(";", incidentFileIds)})";

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<IncidentFileDigitalMedia>();

                // With an empty id list no pull is made, although an empty filter string was still
                // formatted above.
                if (incidentFileIds.Count > 0)
                {
                    var options = new SyncQueryOptions { FilterExpression = incidentFileIdFilter };

                    await table.PullAsync(syncKey, options);
                }
            }
            catch (Exception exception)
            {
                Logger.Log(new Exception($"Error pulling data from IncidentFileDigitalMediaTable, expression: '{incidentFileIdFilter}'", exception));
                throw;
            }
        }
        private async Task PullIncidentFileNarratives(string syncKey, List<Guid> incidentFileIds)
        {
            // Same pattern as the media pull, keyed on HostRecordId, the field
            // NewIncidentFileNarrative sets.
            var incidentFileIdFilter = $"HostRecordId=({string.Join(";", incidentFileIds)})";

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<IncidentFileNarrative>();

                if (incidentFileIds.Count > 0)
                {
                    var options = new SyncQueryOptions { FilterExpression = incidentFileIdFilter };

                    await table.PullAsync(syncKey, options);
                }
            }
            catch (Exception exception)
            {
                Logger.Log(new Exception($"Error pulling data from IncidentFileNarrativeTable, expression: '{incidentFileIdFilter}'", exception));
                throw;
            }
        }

        private async Task PullIncidentFileParticipants(string syncKey, List<Guid> incidentFileIds)
        {
            var incidentFileIdFilter = $"IncidentFileGuid=({string.Join(";", incidentFileIds)})";

            try
            {
                if (incidentFileIds.Count > 0)
                {
                    var options = new SyncQueryOptions { FilterExpression = incidentFileIdFilter };
                    var table = _cacheManager.GetOfflineSyncTable<IncidentFileParticipant>();
               
                    // Unlike the other child pulls, this passes false explicitly as the third
                    // argument. That is the position PullIncidentFile fills with
                    // shouldIgnoreDelta.
                    await table.PullAsync(syncKey, options, false);

                    // Reads the entire cached participant table, not only the participants of the
                    // incident files just pulled. Person ids from every cached file are therefore
                    // included in each group.
                    var personnelIds = _cacheManager.GetOfflineSyncTable<IncidentFileParticipant>().Where(p => p.PersonType == PersonType.Personnel).Select(p => p.PersonGuid).ToList();
                    if (personnelIds?.Count > 0)
                    {
                        await PullPersonnels(syncKey, personnelIds);
                    }

                    // Contacts and subjects follow the same split-by-PersonType pattern, each
                    // pulled into its own table.
                    var contactIds = _cacheManager.GetOfflineSyncTable<IncidentFileParticipant>().Where(p => p.PersonType == PersonType.Contact).Select(p => p.PersonGuid).ToList();
                    if (contactIds?.Count > 0)
                    {
                        await PullContacts(syncKey, contactIds);
                    }

                    var subjectIds = _cacheManager.GetOfflineSyncTable<IncidentFileParticipant>().Where(p => p.PersonType == PersonType.Subject).Select(p => p.PersonGuid).ToList();
                    if (subjectIds?.Count > 0)
                    {
                        await PullSubjects(syncKey, subjectIds);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Log(new Exception($"Error pulling data from IncidentFileParticipantTable, expression: '{incidentFileIdFilter}'", exception));
                throw;
            }
        }

        /// <summary>
        /// Pulls Personnel rows whose PersonGuid is in the list, using the same "Field=(id;id)"
        /// filter format as the other pulls. An empty list makes no request.
        /// </summary>
        async Task PullPersonnels(string syncKey, List<Guid> personnelIds)
        {
            var personnelIdsFilter = $"PersonGuid=({string.Join(";", personnelIds)})";

            try
            {
                if (personnelIds.Count > 0)
                {
                    var options = new SyncQueryOptions { FilterExpression = personnelIdsFilter };
                    var table = _cacheManager.GetOfflineSyncTable<Personnel>();
               
                    await table.PullAsync(syncKey, options);
                }
            }
            catch (Exception exception)
            {
                Logger.Log(new Exception($"Error pulling data from IncidentFileNarrativeTable, expression: '{personnelIdsFilter}'", exception));
                throw;
            }
        }

        /// <summary>
        /// Identical to PullPersonnels but fills the Contact table.
        /// </summary>
        async Task PullContacts(string syncKey, List<Guid> contactIds)
        {
            var contactIdsFilter = $"PersonGuid=({string.Join(";", contactIds)})";

            try
            {
                if (contactIds.Count > 0)
                {
                    var options = new SyncQueryOptions { FilterExpression = contactIdsFilter };
                    var table = _cacheManager.GetOfflineSyncTable<Contact>();

                    await table.PullAsync(syncKey, options);
                }
            }
            catch (Exception exception)
            {
                Logger.Log(new Exception($"Error pulling data from IncidentFileNarrativeTable, expression: '{contactIdsFilter}'", exception));
                throw;
            }
        }

        /// <summary>
        /// Identical to PullPersonnels but fills the Subject table.
        /// </summary>
        async Task PullSubjects(string syncKey, List<Guid> subjectIds)
        {
            var subjectIdsFilter = $"PersonGuid=({string.Join(";", subjectIds)})";

            try
            {
                if (subjectIds.Count > 0)
                {
                    var options = new SyncQueryOptions { FilterExpression = subjectIdsFilter };
                    var table = _cacheManager.GetOfflineSyncTable<Subject>();
                    
                    await table.PullAsync(syncKey, options);
                }
            }
            catch (Exception exception)
            {
                Logger.Log(new Exception($"Error pulling data from IncidentFileNarrativeTable, expression: '{subjectIdsFilter}'", exception));
                throw;
            }
        }

		private async Task PullIncidentFileDailyLogs(string syncKey, List<Guid> incidentFileIds)
		{
			// Daily log ids are read from the cached IncidentFile rows, so this only works after
			// those rows have been pulled. Distinct collapses duplicates: two files sharing one
			// daily log produce a single id in the filter.
			var dailyLogIds = _cacheManager.GetOfflineSyncTable<IncidentFile>().Where(p => incidentFileIds.Contains(p.IncidentFileId)).Select(p => p.DailyLogId).Distinct().ToList();
			// Returns before building the filter, so nothing is logged or pulled when none of the
			// given files are cached.
			if (dailyLogIds.Count <= 0)
			{
				return;
			}

			var dailyLogIdFilter = $"DailyLogId=({string.Join(";", dailyLogIds)})";

			try
			{
				var table = _cacheManager.GetOfflineSyncTable<DailyLog>();
				var options = new SyncQueryOptions { FilterExpression = dailyLogIdFilter };

				await table.PullAsync(syncKey, options);
			}
			catch (Exception exception)
			{
				Logger.Log(new Exception($"Error pulling data from DailyLogTable, expression: '{dailyLogIdFilter}'", exception));
				throw;
			}
		}

		/// <summary>
		/// ExecuteSyncAsync calls this with no filter and shouldIgnoreDelta false.
		/// PullIncidentFileById passes a single-record filter and true.
		/// </summary>
		private async Task PullIncidentFile(string syncKey, string filterExpression = null, bool shouldIgnoreDelta = false)
		{
			try
			{
				var table = _cacheManager.GetOfflineSyncTable<IncidentFile>();
				var options = new SyncQueryOptions { FilterExpression = filterExpression };

				await table.PullAsync(syncKey, options, shouldIgnoreDelta);
			}
			catch (Exception exception)
			{
				Logger.Log(new Exception($"Error pulling data from IncidentFileTable, expression: '{filterExpression}'", exception));
				throw;
			}
		}

        #endregion

        #region Private Methods

        /// <summary>
        /// Missing dates default to a window from two days before now up to now. For example, a
        /// request with neither date made at noon covers incidents from noon two days ago up to the
        /// present.
        /// </summary>
        private void UpdateSearchOfflineIncidentFileQuery(IncidentFileRequest request, ref StringBuilder query)
        {
            var start = request.Start ?? DateTime.Now.AddDays(-2);
            var end = request.End ?? DateTime.Now;

            // The bounds are written as DateTime tick counts inside quotes. The comparison is
            // therefore only meaningful if OccurredDate is stored as ticks in the local database.
            query.AppendFormat(" WHERE [IncidentFile].OccurredDate >= '{0}' ", start.Ticks.ToString());
            query.AppendFormat(" AND [IncidentFile].OccurredDate <= '{0}' ", end.Ticks.ToString());
        }

        #endregion
    }
}
