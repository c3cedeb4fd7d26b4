/*
 * Keeps a local SQLite cache of dispatch calls, with their contacts, notes and geo positions, in
 * step with the server over REST, pulls dispatched-officer records through the cache manager's
 * offline sync table, and listens on a SignalR hub for officer time refresh notices. A full sync
 * pushes pending sync tables, fetches every call for the cached current user, and replaces the
 * four call tables wholesale. It then pulls officers for one user's calls while the hub
 * subscription is started alongside. A single-call sync replaces only that call's rows. The hub
 * connection is built lazily from a replaceable static factory, then stopped and rebuilt lazily
 * once authentication is lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Dispatch;
using SQLite;
using Microsoft.AspNet.SignalR.Client;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// Data service for dispatch calls; call rows and their children are written straight to
    /// OfflineDB, while dispatched officers mostly go through the cache manager's sync table.
    /// </summary>
    public class DispatchCallInfoData : BaseData, IDispatchCallInfoData
    {
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// Not readonly because HandleAuthenticationChanged swaps in a fresh Lazy after sign-out,
        /// so the next use builds a new connection.
        /// </summary>
        private Lazy<ISignalRLegacyService> _signalRService;
        /// <summary>
        /// Handle for the "Refresh" hub subscription; null means no live subscription, which
        /// SubscribeToMobileDispatchedOfficerTimeUpdates checks before subscribing again.
        /// </summary>
        private IDisposable _dispatchedOfficerTimeUpdatedSubscription;

        private const string DispatchCallInfoUrl = "/api/DispatchCallInfo";

        /// <summary>
        /// Static, so every instance shares one status; LoadDispatchCallListData hands its getter
        /// and setter to the base Sync.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; } = CacheStatus.NotStarted;

        /// <summary>
        /// Raised with the dispatched officer id carried by each "Refresh" message from the hub.
        /// </summary>
        public event EventHandler<int> DispatchedOfficerTimesUpdated;

        /// <summary>
        /// Settable so a different connection can be supplied; SetupConnection calls it once per
        /// Lazy instance.
        /// </summary>
        public static Func<IDataClient, ISignalRLegacyService> HubConnectionFactory { get; set; } = dataClient =>
        {
            // Lowercases the base URI and swaps one segment to reach the SignalR host, passing the
            // authorization header as the connection query string.
            HubConnection hubConnection = new HubConnection(dataClient.BaseUri.ToLower().Replace("cesitalronor", "ZENMERELTalroNorSignalR"), $"p={dataClient.AuthorizationHeader}");
            ISignalRLegacyService hubProxy = new SignalRLegacyService(hubConnection, "dispatchedOfficerHub", true);
            return hubProxy;
        };

        public DispatchCallInfoData(IDataClient dataClient, ICacheManager cacheManager, IAuthenticationManager authenticationManager, IApplicationSettings applicationSettings)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _authenticationManager = authenticationManager;
            _applicationSettings = applicationSettings;

            // Deferred so no hub connection exists until a subscription or reconnect handler first
            // reads Value.
            _signalRService = new Lazy<ISignalRLegacyService>(SetupConnection);

            // Lets a sign-out stop the hub connection and reset the Lazy.
            _authenticationManager.AuthenticationChanged += HandleAuthenticationChanged;
        }

        public async Task<DispatchCallInfo> RetrieveSingleDispatchCallInfoFromServer(int userId, int dispatchCallId)
        {
            var syncKey = "DispatchCallInfoSync";
            // Fetches one call for the given user and call id; the interpolated string has no
            // placeholders left for String.Format.
            var response = await _dataClient.GetAsync<ResponseDTO<DispatchCallInfo>>(String.Format($"{DispatchCallInfoUrl}/{userId}/{dispatchCallId}"), true);
            if (response.Results != null && response.Results.Count > 0 && response.Results[0] != null)
            {
                // Officers are pulled with the call id and fk_User from the returned record, not
                // the userId argument, under the same sync key as the full sync.
                await PullDispatchedOfficer(syncKey, new List<int> { response.Results[0].fk_DispatchCallId }, response.Results[0].fk_User, false);
                return response.Results.FirstOrDefault();
            }
            // A null or empty result, or a null first entry, returns null and pulls no officers.
            return null;
        }

        public IList<DispatchCallInfo> GetDispatchCallListWithChildrenPopulatedFromCache()
        {
            // Loads every cached call, then queries each child table once per call.
            var dispatchCallsList = _dataClient.OfflineDB.Table<DispatchCallInfo>().ToList();
            foreach (var dispatchCall in dispatchCallsList)
            {
                dispatchCall.DispatchCallInfoContacts = _dataClient.OfflineDB.Table<DispatchCallInfoContact>().Where(x => x.fk_DispatchCallId == dispatchCall.fk_DispatchCallId).ToList();
                dispatchCall.DispatchCallInfoNotes = _dataClient.OfflineDB.Table<DispatchCallInfoNote>().Where(x => x.fk_DispatchCallId == dispatchCall.fk_DispatchCallId).ToList();
                // A call with no geo position row gets null here.
                dispatchCall.DispatchCallGeoPosition = _dataClient.OfflineDB.Table<DispatchCallGeoPosition>().FirstOrDefault(x => x.fk_DispatchCallId == dispatchCall.fk_DispatchCallId);
            }
            return dispatchCallsList;
        }

        public async Task RetrieveFromServerAndInsertDispatchCallsIntoCache()
        {
            // Expects a CurrentUser row; its Id picks whose calls are fetched.
            var currentUser = _dataClient.OfflineDB.Table<CurrentUser>().FirstOrDefault();
            var response = await _dataClient.GetAsync<ResponseDTO<DispatchCallInfo>>($"{DispatchCallInfoUrl}/GetAllDispatchCallsByUser/{currentUser.Id}", true);
            // A null Results leaves the cache and timestamp untouched, while an empty list keeps
            // the old cached calls but still stamps the update time.
            if (response.Results != null)
            {
                if (response.Results.Count > 0)
                    SaveDispatchCallListCache(response.Results);

                SaveLastUpdatedDateTime();
            }
        }

        public Task LoadDispatchCallListData()
        {
            // Hands the base Sync a getter and setter for the shared static status along with the
            // authentication manager.
            return Sync(() => CacheStatus, (p) => CacheStatus = p, _authenticationManager);
        }

        public void InsertDispatchCallIntoCache(DispatchCallInfo dispatchCall)
        {
            // Insert-only: a call already cached by fk_DispatchCallId is left unchanged, and
            // neither its children nor the timestamp are touched.
            var existingDispatchCall = _dataClient.OfflineDB.Table<DispatchCallInfo>().Any(x => x.fk_DispatchCallId == dispatchCall.fk_DispatchCallId);
            if (existingDispatchCall)
                return;

            // Null child collections count as empty, so a call with no contacts or notes still
            // inserts.
            foreach (var contact in dispatchCall.DispatchCallInfoContacts ?? new List<DispatchCallInfoContact>())
                _dataClient.OfflineDB.Insert(contact);
            foreach (var note in dispatchCall.DispatchCallInfoNotes ?? new List<DispatchCallInfoNote>())
                _dataClient.OfflineDB.Insert(note);
            // Skips an absent geo position.
            if (dispatchCall.DispatchCallGeoPosition != default(DispatchCallGeoPosition))
                _dataClient.OfflineDB.Insert(dispatchCall.DispatchCallGeoPosition);

            // Children go in first and the call row last.
            _dataClient.OfflineDB.Insert(dispatchCall);

            SaveLastUpdatedDateTime();
        }

        public async Task UpdateInsertDispatchedOfficerInCache(DispatchedOfficer dispatchedOfficer)
        {
            // Unlike InsertDispatchedOfficerIntoCache, this writes through the cache manager's
            // offline sync table, and InsertOrUpdate replaces a record that already exists.
            var dispatchedOfficersTable = _cacheManager.GetOfflineSyncTable<DispatchedOfficer>();
            await dispatchedOfficersTable.InsertOrUpdateAsync(dispatchedOfficer);
        }

        public void InsertDispatchedOfficerIntoCache(DispatchedOfficer dispatchedOfficer)
        {
            // A duplicate DispatchedOfficerId is skipped, so an existing row keeps its old values.
            var officerExists = _dataClient.OfflineDB.Table<DispatchedOfficer>().Any(x => x.DispatchedOfficerId == dispatchedOfficer.DispatchedOfficerId);
            if (officerExists)
                return;

            _dataClient.OfflineDB.Insert(dispatchedOfficer);
        }

        /// <summary>
        /// Removes the call from the cache.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <param name="dispatchCallId">Dispatch call id.</param>
        public void RemoveFromCache(int userId, int dispatchCallId)
        {
            var dispatchCalls = _dataClient.OfflineDB.Table<DispatchCallInfo>();
            // Nothing is deleted, children or officers included, unless the call row itself is
            // cached.
            if (!dispatchCalls.Any(x => x.fk_DispatchCallId == dispatchCallId))
                return;

            _dataClient.OfflineDB.Table<DispatchCallInfo>().Delete(x => x.fk_DispatchCallId == dispatchCallId);

            _dataClient.OfflineDB.Table<DispatchCallInfoContact>().Delete(x => x.fk_DispatchCallId == dispatchCallId);
            _dataClient.OfflineDB.Table<DispatchCallInfoNote>().Delete(x => x.fk_DispatchCallId == dispatchCallId);
            _dataClient.OfflineDB.Table<DispatchCallGeoPosition>().Delete(x => x.fk_DispatchCallId == dispatchCallId);
            // Only that user's officer rows for the call are removed; other users' rows for the
            // same call stay.
            _dataClient.OfflineDB.Table<DispatchedOfficer>().Delete(x => x.DispatchCallId == dispatchCallId && x.UserId == userId);
        }

        public DispatchedOfficer GetDispatchedOfficer(int fk_DispatchCallId)
        {
            // Prefers actively dispatched rows, then the newest RecordDate. Example: an inactive
            // row recorded at 10:00 and an active one at 09:00 gives the 09:00 row. Returns null
            // when the call has no officer rows.
            return _cacheManager.GetOfflineSyncTable<DispatchedOfficer>()
                .Where(x => x.DispatchCallId == fk_DispatchCallId)
                .OrderByDescending(x => x.IsActivelyDispatched)
                .ThenByDescending(x => x.RecordDate)
                .FirstOrDefault();
        }

        public bool IsOfficerOnDuty(int userId)
        {
            // Skips the network call entirely when the login lacks dispatch notifications.
            if (!HasDispatchNotifications())
                return false;

            var currentUser = _dataClient.OfflineDB.Table<CurrentUser>().FirstOrDefault();

            try
            {
                // Synchronous request; it blocks the caller until the server answers or throws.
                var response = _dataClient.Get<ResponseDTO<bool>>($"{DispatchCallInfoUrl}/IsOfficerOnDuty/{currentUser.Id}", true);
                // The first boolean in Results is the answer; a null or empty response falls
                // through to false.
                if (response?.Results != null && response?.Results.Count > 0)
                    return response.Results[0];
            }
            catch (Exception e)
            {
                // Something went wrong - assume the user is not online.
                Logger.Log(e);
            }

            return false;
        }

        public bool HasDispatchNotifications()
        {
            var loginData = _dataClient.OfflineDB.Table<MobileLogin>().FirstOrDefault();

            // Both dispatch flags on the first cached login must be set; with no login row the
            // answer is false.
            return loginData != null && loginData.HasDispatch && loginData.HasDispatchNotifications;
        }

        public async Task SyncSingleDispatchCall(int userId, int dispatchCallId)
        {
            await SendAndLoadSingleDispatchCallInfoAndData(userId, dispatchCallId);
        }

        protected override async Task ExecuteSyncAsync(object state)
        {
            // Same key as RetrieveSingleDispatchCallInfoFromServer, so both officer pulls share
            // it.
            var syncKey = "DispatchCallInfoSync";
            await SendAndLoadDispatchCallInfoAndData(syncKey);
        }

        private void SaveLastUpdatedDateTime()
        {
            // Reloads before setting, so Save writes the stored settings plus the new local-time
            // stamp.
            _applicationSettings.Load();
            _applicationSettings.DispatchLastUpdatedDateTime = DateTime.Now;
            _applicationSettings.Save();
        }

        private async Task SendAndLoadDispatchCallInfoAndData(string syncKey)
        {
            // Local sync-table changes are pushed before anything is pulled.
            await _cacheManager.PushOfflineSyncTables();

            // These tasks start as soon as they are created. The cache read below waits for the
            // server retrieval to finish, while the subscription stays in flight.
            var tasks = new List<Task> {
                RetrieveFromServerAndInsertDispatchCallsIntoCache(),
                SubscribeToMobileDispatchedOfficerTimeUpdates()
            };
            // Waits for the server retrieval so that the cache read below includes the refreshed
            // calls.
            await tasks[0];

            // Only the first fk_User group is used, so officer records are pulled for one user's
            // calls per sync. This reads the cache as refreshed by the server retrieval above.
            var dispatchedOfficerResult = _dataClient.OfflineDB.Table<DispatchCallInfo>()
                .GroupBy(p => p.fk_User, p => p.fk_DispatchCallId)
                    .ToDictionary(p => p.Key, p => p.ToList())
                .FirstOrDefault();

            // With an empty call table the default pair has a null Value, so the null-conditional
            // skips the pull.
            if (dispatchedOfficerResult.Value?.Count > 0)
            {
                // pull dispatchedofficer info
                tasks.Add(PullDispatchedOfficer(syncKey, dispatchedOfficerResult.Value, dispatchedOfficerResult.Key, false));
            }

            // Awaits the subscription and any officer pull; a failure in either surfaces here.
            await Task.WhenAll(tasks);
        }

        private async Task SendAndLoadSingleDispatchCallInfoAndData(int userId, int dispatchCallId)
        {
            await _cacheManager.PushOfflineSyncTables();

            // This already pulls the call's officers before the call rows are rewritten.
            var dispatchCallInfo = await RetrieveSingleDispatchCallInfoFromServer(userId, dispatchCallId);
            if (dispatchCallInfo != null)
            {
                // Replaces only this call's rows; other cached calls stay as they are.
                SaveSingleDispatchCallListCache(dispatchCallInfo);
            }
        }

        private async Task PullDispatchedOfficer(string syncKey, List<int> dispatchCallIds, int userId, bool shouldIgnoreDelta = false)
        {
            // A null or empty id list pulls nothing.
            if (dispatchCallIds == null || dispatchCallIds.Count <= 0)
                return;

            // The doubled braces survive interpolation as a {0} placeholder, which is filled with
            // the id condition below.
            var query = _dataClient.HasEnhancedSyncFilters ? $"({{0}}) and fk_User = {userId} and IsInactive = False" : $"(fk_DispatchCall = {{0}}) and fk_User = {userId} and IsInactive = False";
            try
            {
                // Without enhanced filters the ids become an OR chain. Example: ids 5 and 7 with
                // user 3 give "(fk_DispatchCall = 5 or fk_DispatchCall = 7) and fk_User = 3 and
                // IsInactive = False".
                query = _dataClient.HasEnhancedSyncFilters
                    ? String.Format(query, BuildInConditionForQuery("fk_DispatchCall", dispatchCallIds))
                    : String.Format(query, String.Join(" or fk_DispatchCall = ", dispatchCallIds));

                var queryOptions = new SyncQueryOptions()
                {
                    FilterExpression = query
                };

                var dispatchedOfficersTable = _cacheManager.GetOfflineSyncTable<DispatchedOfficer>();

                await dispatchedOfficersTable.PullAsync(syncKey, queryOptions, shouldIgnoreDelta);
            }
            catch (Exception ex)
            {
                // Logs the filter that failed, then rethrows so callers awaiting the pull see the
                // error.
                Logger.Log(new Exception($"Error pulling data from DispatchedTable, expression: '{query}'", ex));
                throw;
            }
        }

        private void SaveSingleDispatchCallListCache(DispatchCallInfo dispatchCallInfo)
        {
            try
            {
                // Copies are taken before the write, so only the listed fields reach the cache.
                List<DispatchCallInfoContact> contactsList = GetContactsList(dispatchCallInfo);
                List<DispatchCallInfoNote> notesList = GetNotesList(dispatchCallInfo);
                var dispatchGeoPostion = GetDispatchGeoPostion(dispatchCallInfo);

                // The retry count is ignored here, unlike the full-list write, which rebuilds its
                // tables on retry 1.
                WriteToCache((retry) =>
                {
                    WriteDispatchCallInfoToCache(dispatchCallInfo, contactsList, notesList, dispatchGeoPostion);
                });
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // Errors are logged and kept in LastException instead of being thrown to the sync
                // caller.
                LastException = ex;
            }
        }

        private static List<DispatchCallInfoContact> GetContactsList(DispatchCallInfo dispatchCallInfo)
        {
            // Null entries are dropped, and only the listed contact fields are copied into fresh
            // objects.
            return dispatchCallInfo.DispatchCallInfoContacts.Where(dispatchCallContact => dispatchCallContact != null).Select(dispatchCallContact => new DispatchCallInfoContact
            {
                fk_DispatchCallId = dispatchCallContact.fk_DispatchCallId,
                ContactName = dispatchCallContact.ContactName,
                ContactPhoneNumber = dispatchCallContact.ContactPhoneNumber,
                ContactType = dispatchCallContact.ContactType,
                fk_EntityId = dispatchCallContact.fk_EntityId
            }).ToList();
        }

        private static List<DispatchCallInfoNote> GetNotesList(DispatchCallInfo dispatchCallInfo)
        {
            // Null notes are dropped; only the call id, text and record date are carried over.
            return dispatchCallInfo.DispatchCallInfoNotes.Where(dispatchCallNote => dispatchCallNote != null).Select(dispatchCallNote => new DispatchCallInfoNote
            {
                fk_DispatchCallId = dispatchCallNote.fk_DispatchCallId,
                Note = dispatchCallNote.Note,
                NoteRecordDate = dispatchCallNote.NoteRecordDate
            }).ToList();
        }

        private static DispatchCallGeoPosition GetDispatchGeoPostion(DispatchCallInfo dispatchCallInfo)
        {
            // A call without a position yields the default, which later tells
            // SaveOrReplaceGeoPosition to insert nothing.
            if (dispatchCallInfo.DispatchCallGeoPosition == null)
                return default(DispatchCallGeoPosition);

            return new DispatchCallGeoPosition
            {
                fk_DispatchCallId = dispatchCallInfo.DispatchCallGeoPosition.fk_DispatchCallId,
                Latitude = dispatchCallInfo.DispatchCallGeoPosition.Latitude,
                Longitude = dispatchCallInfo.DispatchCallGeoPosition.Longitude,
                Promixity = dispatchCallInfo.DispatchCallGeoPosition.Promixity,
                Timestamp = dispatchCallInfo.DispatchCallGeoPosition.Timestamp
            };
        }

        private void WriteDispatchCallInfoToCache(DispatchCallInfo dispatchCallInfo, List<DispatchCallInfoContact> contactsList, List<DispatchCallInfoNote> notesList, DispatchCallGeoPosition dispatchGeoPostion)
        {
            // Each step deletes the call's existing rows before inserting, so children the server
            // no longer returns disappear.
            SaveOrReplaceCallInfo(dispatchCallInfo);

            SaveOrReplaceContactInfo(dispatchCallInfo.fk_DispatchCallId, contactsList);

            SaveOrReplaceNoteInfo(dispatchCallInfo.fk_DispatchCallId, notesList);

            SaveOrReplaceGeoPosition(dispatchCallInfo.fk_DispatchCallId, dispatchGeoPostion);
        }

        private void SaveOrReplaceCallInfo(DispatchCallInfo dispatchCallInfo)
        {
            // Delete then insert rather than update, so the stored row matches the incoming object
            // exactly.
            var dispatchCallEntry = _dataClient.OfflineDB.Table<DispatchCallInfo>().FirstOrDefault(x => x.fk_DispatchCallId == dispatchCallInfo.fk_DispatchCallId);
            if (dispatchCallEntry != null)
                _dataClient.OfflineDB.Delete(dispatchCallEntry);

            _dataClient.OfflineDB.Insert(dispatchCallInfo);
        }

        private void SaveOrReplaceContactInfo(int dispatchCallId, List<DispatchCallInfoContact> contactsList)
        {
            var existingContacts = _dataClient.OfflineDB.Table<DispatchCallInfoContact>().Where(x => x.fk_DispatchCallId == dispatchCallId).ToList();
            foreach (var contact in existingContacts)
            {
                _dataClient.OfflineDB.Delete(contact);
            }

            // An empty list leaves the call with no contacts after the delete above.
            if (contactsList.Count > 0)
            {
                _dataClient.OfflineDB.InsertAll(contactsList);
            }
        }

        private void SaveOrReplaceNoteInfo(int dispatchCallId, List<DispatchCallInfoNote> notesList)
        {
            var existingNotes = _dataClient.OfflineDB.Table<DispatchCallInfoNote>().Where(x => x.fk_DispatchCallId == dispatchCallId).ToList();
            foreach (var note in existingNotes)
            {
                _dataClient.OfflineDB.Delete(note);
            }

            if (notesList.Count > 0)
            {
                _dataClient.OfflineDB.InsertAll(notesList);
            }
        }

        private void SaveOrReplaceGeoPosition(int dispatchCallId, DispatchCallGeoPosition dispatchGeoPostion)
        {
            var existingGeoPosition = _dataClient.OfflineDB.Table<DispatchCallGeoPosition>().Where(x => x.fk_DispatchCallId == dispatchCallId).ToList();
            foreach (var geoPosition in existingGeoPosition)
            {
                _dataClient.OfflineDB.Delete(geoPosition);
            }

            // With no incoming position, the call ends up with no geo row.
            if (dispatchGeoPostion != default(DispatchCallGeoPosition))
                _dataClient.OfflineDB.Insert(dispatchGeoPostion);
        }

        private void SaveDispatchCallListCache(List<DispatchCallInfo> dispatchCalls)
        {
            try
            {
                // Flattens every call's contacts into one list, dropping null entries; the parent
                // call is paired in but not used.
                var contactsList = dispatchCalls.SelectMany(dispatchCall => dispatchCall.DispatchCallInfoContacts, (dispatchCall, dispatchCallContact) => new
                {
                    dispatchCall,
                    dispatchCallContact
                }).Where(c => c.dispatchCallContact != null).Select(c => new DispatchCallInfoContact
                {
                    fk_DispatchCallId = c.dispatchCallContact.fk_DispatchCallId,
                    ContactName = c.dispatchCallContact.ContactName,
                    ContactPhoneNumber = c.dispatchCallContact.ContactPhoneNumber,
                    ContactType = c.dispatchCallContact.ContactType,
                    fk_EntityId = c.dispatchCallContact.fk_EntityId
                }).ToList();

                var notesList = dispatchCalls.SelectMany(dispatchCall => dispatchCall.DispatchCallInfoNotes, (dispatchCall, dispatchCallNote) => new
                {
                    dispatchCall,
                    dispatchCallNote
                }).Where(c => c.dispatchCallNote != null)
                    .Select(c => new DispatchCallInfoNote
                    {
                        fk_DispatchCallId = c.dispatchCallNote.fk_DispatchCallId,
                        Note = c.dispatchCallNote.Note,
                        NoteRecordDate = c.dispatchCallNote.NoteRecordDate
                    }).ToList();

                // Only calls with a position contribute a row, so the list can be shorter than
                // dispatchCalls.
                var dispatchGeoPostionList = dispatchCalls.Where(dispatchCall => dispatchCall.DispatchCallGeoPosition != null)
                    .Select(dispatchCall => new DispatchCallGeoPosition
                    {
                        fk_DispatchCallId = dispatchCall.DispatchCallGeoPosition.fk_DispatchCallId,
                        Latitude = dispatchCall.DispatchCallGeoPosition.Latitude,
                        Longitude = dispatchCall.DispatchCallGeoPosition.Longitude,
                        Promixity = dispatchCall.DispatchCallGeoPosition.Promixity,
                        Timestamp = dispatchCall.DispatchCallGeoPosition.Timestamp
                    }).ToList();

                // On retry 1 the four call tables are dropped and recreated before being filled,
                // which rebuilds their schema.
                WriteToCache((retry) =>
                {
                    if (retry == 1)
                    {
                        _dataClient.OfflineDB.DropTable<DispatchCallInfo>();
                        _dataClient.OfflineDB.CreateTable<DispatchCallInfo>();
                        _dataClient.OfflineDB.DropTable<DispatchCallInfoContact>();
                        _dataClient.OfflineDB.CreateTable<DispatchCallInfoContact>();
                        _dataClient.OfflineDB.DropTable<DispatchCallInfoNote>();
                        _dataClient.OfflineDB.CreateTable<DispatchCallInfoNote>();
                        _dataClient.OfflineDB.DropTable<DispatchCallGeoPosition>();
                        _dataClient.OfflineDB.CreateTable<DispatchCallGeoPosition>();
                    }

                    // Wholesale replace: any call missing from the server response is removed from
                    // the cache. Dispatched officer rows are not touched.
                    _dataClient.OfflineDB.DeleteAll<DispatchCallInfo>();
                    _dataClient.OfflineDB.InsertAll(dispatchCalls);

                    _dataClient.OfflineDB.DeleteAll<DispatchCallInfoContact>();
                    if (contactsList.Count > 0)
                    {
                        // An explicit row type is passed for these collections.
                        _dataClient.OfflineDB.InsertAll(contactsList, typeof(DispatchCallInfoContact));
                    }

                    _dataClient.OfflineDB.DeleteAll<DispatchCallInfoNote>();
                    if (notesList.Count > 0)
                    {
                        _dataClient.OfflineDB.InsertAll(notesList, typeof(DispatchCallInfoNote));
                    }

                    _dataClient.OfflineDB.DeleteAll<DispatchCallGeoPosition>();
                    if (dispatchGeoPostionList.Count > 0)
                    {
                        _dataClient.OfflineDB.InsertAll(dispatchGeoPostionList, typeof(DispatchCallGeoPosition));
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                LastException = ex;
            }
        }

        private ISignalRLegacyService SetupConnection()
        {
            // Reconnected is wired on each new connection, so a rebuilt Lazy gets its own handler.
            var signalR = HubConnectionFactory(_dataClient);
            signalR.Reconnected += HubConnectionReconnected;
            return signalR;
        }

        private async void HubConnectionReconnected()
        {
            // On reconnect while signed out the connection is stopped again; async void, so any
            // failure is not returned to the hub.
            if (!_authenticationManager.IsAuthenticated && _signalRService.IsValueCreated)
                await _signalRService.Value.StopAsync();
        }

        private async Task SubscribeToMobileDispatchedOfficerTimeUpdates()
        {
            // When not connected, the old subscription is disposed and the hub is started, so the
            // subscription below is made on the live connection.
            if (_signalRService.Value.State != ConnectionState.Connected)
            {
                _dispatchedOfficerTimeUpdatedSubscription?.Dispose();
                _dispatchedOfficerTimeUpdatedSubscription = null;

                await _signalRService.Value.StartAsync();
            }

            if (_dispatchedOfficerTimeUpdatedSubscription == null)
            {
                // Each "Refresh" message with an int id is passed on through
                // DispatchedOfficerTimesUpdated.
                _dispatchedOfficerTimeUpdatedSubscription = _signalRService.Value.Subscribe<int>("Refresh", dispatchedOfficerId =>
                {
                    DispatchedOfficerTimesUpdated?.Invoke(this, dispatchedOfficerId);
                });
            }
        }

        private void HandleAuthenticationChanged(object sender, EventArgs e)
        {
            if (!_authenticationManager.IsAuthenticated && _signalRService.IsValueCreated)
            {
                // The stop is not awaited; replacing the Lazy means the next Value read calls
                // SetupConnection for a new connection.
                _signalRService.Value.StopAsync();
                _signalRService = new Lazy<ISignalRLegacyService>(SetupConnection);
            }
        }
    }
}
