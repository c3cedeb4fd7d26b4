/*
 * Keeps an offline SQLite cache of guard tours, their checkpoints, locations and dynamic forms,
 * plus the patrol records tied to them, and answers screen queries from that cache. A sync starts
 * at LoadGuardToursAndData or SyncAsync. It pushes local changes, replaces the tour structure with
 * a fresh server download, and purges and re-pulls the patrol, note, form-data and media tables in
 * parent-to-child order. SyncAsync and ExecuteSyncAsync share _syncing under _syncLock, so
 * overlapping callers get one running sync. The static CacheStatus reports how far the tour
 * download got. Read methods do plain table lookups, some stitching child rows onto parents.
 */
using Common.Mobile.Core;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using Prirotix.Mobile.Core;
using Plugin.Connectivity.Abstractions;
using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DynamicForms;
using TELRETIA.Portable.DTO.GuardTour;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Mobile.Core.Utilities;
using TELRETIA.Common.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Models;
using SQLite;
using Logger = Common.Mobile.Core.Utilities.Logger;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// Implements IGuardTourData over two stores: _dataClient.OfflineDB for tables replaced
    /// wholesale on each download, and _cacheManager's offline sync tables for records that are
    /// pushed and pulled.
    /// </summary>
    public class GuardTourData : BaseData, IGuardTourData
    {
        /// <summary>
        /// Static, so every instance shares it. RetrieveFromServerAndInsertGuardToursIntoCache
        /// moves it through Started to CompletedSuccessfully or CompletedFailed. ExecuteSyncAsync
        /// puts back the value it saw at start when the server is down or the user is unauthorized.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        /// <summary>
        /// Guards _syncing in both SyncAsync and the finally block of ExecuteSyncAsync, so
        /// checking, storing and clearing the in-flight task never interleave.
        /// </summary>
        private readonly object _syncLock = new object();
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IFieldDefFieldData _fieldDefData;
        private readonly IGroupData _groupData;
        private readonly IAuthenticationManager _authenticationManager;
        /// <summary>
        /// The sync currently running, or null when none is. Concurrent SyncAsync callers receive
        /// this same task instead of starting a second sync.
        /// </summary>
        private Task<List<GuardTourStatusNotification>> _syncing;
        /// <summary>
        /// Set by LoadGuardToursAndData and read only when ExecuteSyncAsync downloads tours. A
        /// plain SyncAsync call reuses the filter from the most recent load.
        /// RetrieveFromServerAndInsertGuardToursIntoCache fills missing dates into this same
        /// object, so later syncs keep the first computed window.
        /// </summary>
        private GuardTourServerFilters _lastServerFilter;
        private const string GuardTourScheduleUrl = "/api/GuardTourSchedule";
        private const string GuardTourStatusNotificationUrl = "/api/GuardTourStatusNotification";

        public GuardTourData(
            IDataClient dataClient,
            ICacheManager cacheManager,
            IFieldDefFieldData fieldDefData,
            IGroupData groupData,
            IAuthenticationManager authenticationManager)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _fieldDefData = fieldDefData;
            _groupData = groupData;
            _authenticationManager = authenticationManager;
        }

        /// <summary>
        /// If a sync is already running, the stored filter is still replaced, but the caller gets
        /// the running task. The new filter only matters if that sync has not yet reached the
        /// download step.
        /// </summary>
        public async Task<List<GuardTourStatusNotification>> LoadGuardToursAndData(GuardTourServerFilters serverFilters = null)
        {
            _lastServerFilter = serverFilters;
            var results = await SyncAsync();
            return results;
        }

        public Task<List<GuardTourStatusNotification>> SyncAsync()
        {
            lock (_syncLock)
            {
                // Joining the running task means a second caller gets the same notification list
                // and the same exception as the first.
                if (_syncing != null)
                {
                    return _syncing;
                }

                // ExecuteSyncAsync clears _syncing in its finally block, so the next call after
                // completion, whether it succeeded or failed, starts a fresh sync. A task that
                // has already finished here is not stored.
                var syncing = ExecuteSyncAsync();
                // Completing synchronously means the finally block in ExecuteSyncAsync has already
                // set _syncing to null. C# lock is re-entrant on the same thread, so that inner
                // lock does not deadlock here. Storing the finished task would make every later
                // call return its stale result.
                if (!syncing.IsCompleted)
                {
                    _syncing = syncing;
                }

                return syncing;
            }
        }

        /// <summary>
        /// Runs one report query per tour. The loaded tour list is left unchanged when a tour has
        /// no stored reports.
        /// </summary>
        public List<GuardTourModel> GetGuardToursCache()
        {
            var guardTours = _dataClient.OfflineDB.Table<GuardTourModel>().ToList();

            foreach(var guardTour in guardTours)
            {
                // Reports are kept in their own table as GuardTourScheduleReportModel rows with
                // string ids, and are converted back to GuardTourScheduleReport here.
                var storedGuardTourScheduleReports = GetGuardTourScheduleReportsFromCache(guardTour.GuardTourId);

                if (storedGuardTourScheduleReports != null && storedGuardTourScheduleReports.Count > 0)
                {
                    guardTour.GuardTourScheduleReports = storedGuardTourScheduleReports;
                }
            }

            return guardTours;
        }

        public List<GuardTourPatrol> GetGuardTourPatrolCache()
        {
            return _dataClient.OfflineDB.Table<GuardTourPatrol>().ToList();
        }

        /// <summary>
        /// Writes the model back by its primary key to the GuardTourModel table.
        /// </summary>
        public void UpdateTour(GuardTourModel model)
        {
            _dataClient.OfflineDB.Update(model, typeof(GuardTourModel));
        }

        /// <summary>
        /// Compares GuardTourScheduleId with the tour id, so a tour's id doubles as its schedule
        /// id. Results are sorted by Order, which gives the patrol sequence.
        /// </summary>
        public List<GuardTourScheduledCheckpoint> GetGuardTourScheduledCheckpointsByGuardTourId(int guardTourId)
        {
            return _dataClient.OfflineDB.Table<GuardTourScheduledCheckpoint>()
               .Where(g => g.GuardTourScheduleId == guardTourId)
               .OrderBy(g => g.Order).ToList();
        }

        /// <summary>
        /// Reads from the sync table rather than OfflineDB, so the patrol checkpoints are the ones
        /// pulled in ExecuteSyncAsync plus any local, not yet pushed rows that the table holds.
        /// </summary>
        public async Task<List<GuardTourPatrolCheckpoint>> GetGuardTourPatrolCheckpointsByScheduleId(int guardTourScheduleId)
        {
            var result = await _cacheManager.GetOfflineSyncTable<GuardTourPatrolCheckpoint>().Where(g => g.GuardTourScheduleId == guardTourScheduleId).ToListAsync();
            return result;
        }

        public LocationGeoLocation GetGuardTourScheduledLocationGeoLocationById(int locationGeoLocationId)
        {
            return _dataClient.OfflineDB.Table<LocationGeoLocation>().FirstOrDefault(g => g.LocationGeoLocationId == locationGeoLocationId);
        }

        public LocationBeacon GetGuardTourScheduledLocationBeaconById(int locationBeaconId)
        {
            return _dataClient.OfflineDB.Table<LocationBeacon>().FirstOrDefault(g => g.LocationBeaconId == locationBeaconId);
        }

        /// <summary>
        /// Issues one lookup per checkpoint. Checkpoints with a null or non-positive barcode id are
        /// skipped, as are ids with no cached barcode row. A barcode referenced by two checkpoints
        /// appears twice in the result.
        /// </summary>
        public List<LocationBarcode> GetGuardTourScheduledLocationBarcodesById(int guardTourId)
        {
            var scheduledLocations = _dataClient.OfflineDB.Table<GuardTourScheduledCheckpoint>().Where(g => g.GuardTourScheduleId == guardTourId).ToList();
            var barcodes = new List<LocationBarcode>();

            foreach (var scheduledLocation in scheduledLocations)
            {
                if (scheduledLocation.LocationBarcodeId != null && scheduledLocation.LocationBarcodeId > 0)
                {
                    var barcode = _dataClient.OfflineDB.Table<LocationBarcode>().FirstOrDefault(g => g.LocationBarcodeId == scheduledLocation.LocationBarcodeId);
                    if (barcode != null) barcodes.Add(barcode);
                }
            }

            return barcodes;
        }

        /// <summary>
        /// Same pattern as the barcode lookup: one query per checkpoint, skipping null or
        /// non-positive NFC ids and ids with no cached row.
        /// </summary>
        public List<LocationNfc> GetGuardTourScheduledLocationNfcsById(int guardTourId)
        {
            var scheduledLocations = _dataClient.OfflineDB.Table<GuardTourScheduledCheckpoint>().Where(g => g.GuardTourScheduleId == guardTourId).ToList();
            var nfcs = new List<LocationNfc>();

            foreach (var scheduledLocation in scheduledLocations)
            {
                if (scheduledLocation.LocationNfcId != null && scheduledLocation.LocationNfcId > 0)
                {
                    var nfc = _dataClient.OfflineDB.Table<LocationNfc>().FirstOrDefault(g => g.LocationNfcId == scheduledLocation.LocationNfcId);
                    if (nfc != null) nfcs.Add(nfc);
                }
            }

            return nfcs;
        }

        /// <summary>
        /// Returns null when no patrol has that reference id.
        /// </summary>
        public GuardTourPatrol GetGuardTourPatrolByReference(Guid guardTourPatrolReferenceId)
        {
            var data = _cacheManager.GetOfflineSyncTable<GuardTourPatrol>().FirstOrDefault(g => g.ReferenceId == guardTourPatrolReferenceId);

            return data;
        }

        /// <summary>
        /// The parameter is compared with GuardTourId. The dates are used only when more than one
        /// cached tour shares that id.
        /// </summary>
        public GuardTourModel GetGuardTourById(int guardTourScheduleId, DateTime? startDate, DateTime? endDate)
        {
            var guardTours = _dataClient.OfflineDB.Table<GuardTourModel>()
                                               .Where(p => p.GuardTourId == guardTourScheduleId)
                                               .ToList();

            // there are cases where the GuardTour may exist with the same guardTourId
            // this is a sanity check to ensure the correct guard tour is chosen      
            if (guardTours.Count > 1)
            {
                // Only exact matches on both dates survive. If none match, the method returns null
                // even though rows with the id exist. Null dates match only rows whose dates are
                // also null.
                guardTours = guardTours.Where(p => p.StartDate == startDate && p.EndDate == endDate).ToList();
            }
            var guardTourModel = guardTours.FirstOrDefault();

            // Looked up by id alone, so same-id tours with different dates receive the same report
            // list.
            var storedGuardTourScheduleReports = GetGuardTourScheduleReportsFromCache(guardTourScheduleId);

            if (guardTourModel != null && storedGuardTourScheduleReports != null && storedGuardTourScheduleReports.Count > 0)
            {
                guardTourModel.GuardTourScheduleReports = storedGuardTourScheduleReports;
            }

            return guardTourModel;
        }

        public async Task<List<GuardTourScheduleNote>> GetGuardTourScheduleNotesByGuardTourId(int guardTourId)
        {
            var result = await _cacheManager.GetOfflineSyncTable<GuardTourScheduleNote>().Where(g => g.GuardTourScheduleId == guardTourId).ToListAsync();
            return result;
        }

        public IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : DtoBase, new()
        {
            return _cacheManager.GetOfflineSyncTable<TOfflineSyncTable>();
        }

        /// <summary>
        /// Resolves the module label in this order. With no active GuardTour group-module row that
        /// has a label, the system-settings label is used. Otherwise the group label is used when
        /// the login enables group naming. Any empty result falls back to the system label.
        /// </summary>
        public string GetGuardTourModuleName()
        {
            var guardModuleInfo = _dataClient.OfflineDB.Table<GroupModule>().Where(m => m.ModuleId == (int)ZenmerelModuleType.GuardTour && m.ModuleCustomLabel != null && !m.IsInactive).ToList();

            if (!guardModuleInfo.Any())
            {
                return this.GetGuardTourModuleNameFromSystemSettings();;
            }

            // The empty string is the "not found" marker tested below. Both helper methods return
            // it when they find nothing.
            var returnVal = string.Empty;

            if (this.IsGuardTourGroupModuleNamingImplemented())
            {
                returnVal = this.GetGuardTourModuleNameFromGroupSettings();
            }

            if (returnVal == string.Empty)
            {
                returnVal = this.GetGuardTourModuleNameFromSystemSettings();;
            }

            return returnVal;
        }

        public List<DynamicForm> GetDynamicFormsCache()
        {
            return _dataClient.OfflineDB.Table<DynamicForm>().ToList();
        }

        public List<DynamicFormDataDigitalMedia> GetDynamicFormDataDigitalMedia(int dynamicFormDataId)
        {
            // Digital media rows keep their parent id as a string, so the int id is converted
            // before comparing.
            var parentId = dynamicFormDataId.ToString();
            return _dataClient.OfflineDB.Table<DynamicFormDataDigitalMedia>().Where(x => x.ParentId == parentId && !x.IsInactive).ToList();
        }

        /// <summary>
        /// Batched because the id list can be long. Each batch becomes one IN query on ParentId,
        /// and the results of all batches are concatenated.
        /// </summary>
        public List<GuardTourPatrolDigitalMedia> GetGuardTourPatrolDigitalMedia(params string[] guardTourPatrolIds)
        {
            // The lambda calls ToList inside each batch. BatchForEach reuses one buffer array and
            // clears it before the next batch, so a deferred query would read overwritten ids.
            return BatchForEach(guardTourPatrolIds, guardTourPatrolIdsBatch =>
            {
                var digitalMedia = _dataClient.OfflineDB.Table<GuardTourPatrolDigitalMedia>().Where(x => guardTourPatrolIdsBatch.Contains(x.ParentId) && !x.IsInactive);
                return digitalMedia.ToList();
            });
        }

        /// <summary>
        /// Same batching as GetGuardTourPatrolDigitalMedia, applied to checkpoint-level media.
        /// </summary>
        public List<GuardTourPatrolCheckpointDigitalMedia> GetGuardTourPatrolCheckpointDigitalMedia(
            params string[] guardTourPatrolCheckpointIds)
        {
            return BatchForEach(guardTourPatrolCheckpointIds, guardTourPatrolCheckpointIdsBatch =>
            {
                var digitalMedia = _dataClient.OfflineDB.Table<GuardTourPatrolCheckpointDigitalMedia>()
                     .Where(x => guardTourPatrolCheckpointIdsBatch.Contains(x.ParentId) && !x.IsInactive);
                return digitalMedia.ToList();
            });
        }

        /// <summary>
        /// Uses the text after the last " : " separator as the form name. For example, "North Site
        /// : Lobby" gives "Lobby", and a string without the separator is used whole.
        /// </summary>
        public List<LocationDynamicForm> GetGuardTourLocationDynamicFormsByLocation(int locationId, string fullstring)
        {
            var locationName = fullstring.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries).Last();
            return _dataClient.OfflineDB.Table<LocationDynamicForm>()
                                   .Where(g =>
                                         g.LocationId == locationId
                                          && g.Name == locationName)
                                   .ToList();

        }

        /// <summary>
        /// Works as a two-step join. It first collects the form-data ids linked to this patrol,
        /// checkpoint and location form, then returns the first DynamicFormData among them for the
        /// given field, or null.
        /// </summary>
        public DynamicFormData GetDynamicFormDataByGuardTourPatrolId(int guardTourPatrolId, int checkpointId, int locationDynamicFormId,
                                             int dynamicFormFieldId)
        {
            var dynamicFormDataIds = _cacheManager.GetOfflineSyncTable<GuardTourPatrolDynamicFormData>()
                                                        .Where(d => d.GuardTourPatrolId == guardTourPatrolId
                                                                    && d.LocationDynamicFormId == locationDynamicFormId
                                                                    && d.GuardTourPatrolCheckpointId == checkpointId)
                                                        .Select(g=>g.DynamicFormDataId)
                                                        .ToList();
                                              
             // Contains over the id list becomes an IN condition in the query.
             var result = _cacheManager.GetOfflineSyncTable<DynamicFormData>().Where(d=> dynamicFormDataIds.Contains(d.DynamicFormDataId) && d.DynamicFormFieldId == dynamicFormFieldId).FirstOrDefault();
             return result;
        }

        public List<GuardTourPatrolDynamicFormData> GetGuardTourPatrolDynamicFormDataCache()
        {
            return _dataClient.OfflineDB.Table<GuardTourPatrolDynamicFormData>().ToList();
        }

        /// <summary>
        /// Maps a location form to its underlying DynamicForm. Returns null when the location form
        /// is not cached.
        /// </summary>
        public DynamicForm GetGuardTourScheduledCheckpointDynamicFormByLocationDynamicFormId(int locationDynamicFormId)
        {
            var locationDynamicForm = _dataClient.OfflineDB.Table<LocationDynamicForm>()
                                   .FirstOrDefault(g => g.LocationDynamicFormId == locationDynamicFormId);

            if (locationDynamicForm != null)
            {
                return GetGuardTourScheduledCheckpointDynamicFormById(locationDynamicForm.DynamicFormId);
            }

            return null;
        }

        /// <summary>
        /// Returns the form with its Fields and, for dropdown and radio fields, their choice lists
        /// filled from the cache. This is the reverse of CheckAndInsertDropdownValues, which stored
        /// them.
        /// </summary>
        public DynamicForm GetGuardTourScheduledCheckpointDynamicFormById(int dynamicFormId)
        {
            var dynamicForm = _dataClient.OfflineDB.Table<DynamicForm>()
                                  .FirstOrDefault(g => g.DynamicFormId == dynamicFormId);

            if (dynamicForm == null)
            {
                return null;
            }

            dynamicForm.Fields = _dataClient.OfflineDB.Table<DynamicFormField>()
                                         .Where(g => g.DynamicFormId == dynamicFormId)
                                         .ToList();

            foreach (var field in dynamicForm.Fields)
            {
                // Only these two field types carry a list of choices. Other types keep whatever
                // DropdownValues they had.
                if (field.FieldType == DynamicFormFieldType.Dropdown || field.FieldType == DynamicFormFieldType.RadioButton)
                {
                    field.DropdownValues = _dataClient.OfflineDB.Table<DynamicFormFieldDropdownValue>()
                                              .Where(g => g.DynamicFormFieldId == field.DynamicFormFieldId)
                                              .ToList();
                }
            }

            return dynamicForm;
        }

        /// <summary>
        /// Returns false when the form is not in the cache, through the null-conditional and the ??
        /// operator.
        /// </summary>
        public bool IsDynamicFormRequired(LocationDynamicForm locationDynamicForm, int guardTourPatrolId)
        {
            return _dataClient.OfflineDB.Table<DynamicForm>()
                              .FirstOrDefault(g =>
                                   g.DynamicFormId == locationDynamicForm.DynamicFormId)?.IsRequired ?? false; 
        }

        /// <summary>
        /// Wraps the single location form in a list and delegates the check to
        /// IsCheckpointDynamicFormRequirementComplete.
        /// </summary>
        public bool IsDynamicFormComplete(LocationDynamicForm locationDynamicForm, int guardTourPatrolId, int checkpointId)
        {
            return IsCheckpointDynamicFormRequirementComplete(new List<int> { locationDynamicForm.LocationDynamicFormId }, guardTourPatrolId, checkpointId);
        }
        
        /// <summary>
        /// A form counts as complete when at least one link row exists for this patrol, checkpoint
        /// and location form. Field values are not inspected. An empty id list returns true. The
        /// loop stops and returns false at the first form with no link row.
        /// </summary>
        public bool IsCheckpointDynamicFormRequirementComplete(List<int> requiredLocationDynamicFormIds, int guardTourPatrolId, int checkpointId)
        {
            foreach (var locationDynamicFormId in requiredLocationDynamicFormIds)
            {
                var dynamicFormDataIds = _cacheManager.GetOfflineSyncTable<GuardTourPatrolDynamicFormData>()
                                                        .Where(d => d.GuardTourPatrolId == guardTourPatrolId
                                                                    && d.LocationDynamicFormId == locationDynamicFormId
                                                                    && d.GuardTourPatrolCheckpointId == checkpointId)
                                                        .Select(g=>g.DynamicFormDataId)
                                                        .ToList();
              
                if (dynamicFormDataIds.Count <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        public async Task<bool> SaveGuardTourDataToReport(int guardTourScheduleId, string reportId)
        {
            // The device's current time is sent as Unix time in the query string. The body is an
            // empty object because all the data is in the URL.
            var timeStamp = DateTime.Now.ToUnixTime();
            var response = await _dataClient.CreateAsync<ResponseDTO<bool>>($"{GuardTourScheduleUrl}/{guardTourScheduleId}/Report/{reportId}?mobileUnixTime={timeStamp}", new object());
            // True only when the response and its results exist and the first result is true. A
            // null response, null results or an empty list all give false.
            return response?.Results?.FirstOrDefault() == true;
        }

        public bool HasGuardTour()
        {
            // Reads only the first MobileLogin row. No row means no guard tour.
            var mobileLogin = _dataClient.OfflineDB.Table<MobileLogin>().FirstOrDefault();
            return mobileLogin != null && mobileLogin.HasGuardTour;
        }

        /// <summary>
        /// Splits the ids into batches of up to 500, runs the query on each batch and returns all
        /// results. For 1200 ids the query runs three times, at offsets 0, 500 and 1000. The last
        /// batch copies 200 ids, and the remaining 300 buffer slots are null. An empty collection
        /// skips the loop and returns an empty list.
        /// </summary>
        private List<TTable> BatchForEach<TTable>(string[] collection, Func<string[], List<TTable>> query) where TTable : class, new()
        {
            var result = new List<TTable>();

            // SQLITE has a limit of 1000 paramerter per query
            // Since we don't allow the user to have more than 500 selected tours, we can use much as 500 per query
            const int BatchSize = 500;
            var batchArray = new string[BatchSize];
            var i = 0;

            while (i < collection.Length)
            {
                // To be able to use the Length property of the Buffer in the copy function, we need a buffer of exact size
                // So we will ensure that the copy function is called with the correct block size
                var blockSize = BatchSize;

                // If we are at the end of the collection, we need to process only the part of the collection remaining
                // To do this, we first ensure that we won't start a block past the end of the collection
                // and then we ensure that we won't process over the end of the collection
                if (i + BatchSize > collection.Length)
                {
                    blockSize = collection.Length - i;
                }

                // Clearing the whole buffer stops ids from the previous batch from lingering in
                // the slots past blockSize in the final, shorter batch.
                Array.Clear(batchArray, 0, BatchSize);
                Array.Copy(collection, i, batchArray, 0, blockSize);

                // The same array instance goes to every call, so query must finish reading it
                // before this method returns to the loop.
                result.AddRange(query(batchArray));

                // Increment index by the used size for the next iteration
                i += BatchSize;
            }


            return result;
        }

        private bool IsGuardTourGroupModuleNamingImplemented()
        {
            var mobileLogin = _dataClient.OfflineDB.Table<MobileLogin>().FirstOrDefault();

            return mobileLogin != null && mobileLogin.IsGuardTourGroupModuleNamingImplemented;
        }

        /// <summary>
        /// Returns the empty string when no module row exists, so GetGuardTourModuleName can treat
        /// it like a missing label.
        /// </summary>
        private string GetGuardTourModuleNameFromSystemSettings()
        {
            var moduleSettings = _dataClient.OfflineDB.Table<Dto.Module>().FirstOrDefault(m => m.ID == (int)ZenmerelModuleType.GuardTour);

            return moduleSettings == null ? string.Empty : moduleSettings.CustomLabel;
        }

        /// <summary>
        /// A single row with a label returns that label. With several rows, the label is returned
        /// only when every row has the same non-empty label. For example, "Patrol" and "Patrol"
        /// give "Patrol", while "Patrol" and "Rounds" give the empty string.
        /// </summary>
        private string GetGuardTourModuleNameFromGroupSettings()
        {
            var moduleSettings = _dataClient.OfflineDB.Table<GroupModule>().Where(m => m.ModuleId == (int)ZenmerelModuleType.GuardTour).ToList();
            if (moduleSettings.Count == 1 && moduleSettings[0].ModuleCustomLabel != null)
            {
                return moduleSettings[0].ModuleCustomLabel;
            }

            // Incase the user has multiple for some reason, just check to see if the names are all
            // the same. If they are, just use the name (this really should never happend on the backend though)
            var found = true;

            var curval = moduleSettings[0].ModuleCustomLabel;

            if (string.IsNullOrEmpty(curval))
            {
                found = false;
            }
            else
            {
                foreach (var setting in moduleSettings)
                {
                    if (setting.ModuleCustomLabel != curval)
                    {
                        found = false;
                    }
                }
            }

            return found == true ? curval : string.Empty;
        }

        /// <summary>
        /// The order of steps matters. Local sync-table changes are pushed before anything is
        /// purged, so unsent work is sent first. Notifications are read while the old tours are
        /// still cached, because they depend on cached tour statuses that the download deletes. The
        /// purge and pulls run only after the new tour ids exist. Concurrency and Validation sync
        /// errors, plus the Unauthorized and ServerDown cases, are handled and not rethrown. Every
        /// other error is logged and rethrown.
        /// </summary>
        private async Task<List<GuardTourStatusNotification>> ExecuteSyncAsync()
        {
            List<GuardTourStatusNotification> guardTourStatusNotifications = null;
            // Captured before the download changes CacheStatus, so the Unauthorized and ServerDown
            // branches can restore the status seen before this sync.
            var previousCacheStatus = CacheStatus;
            // The same key is passed to every pull in this sync, in both the batch and the
            // sequential path.
            string syncKey = "GuardTourSync";
            try
            {
                await _cacheManager.PushOfflineSyncTables();
                LoadGuardTourFieldDef();
                // Must run before RetrieveFromServerAndInsertGuardToursIntoCache.
                // GetTourNotifications builds its request from the statuses of the tours currently
                // cached, and the download deletes those rows.
                guardTourStatusNotifications = await GetTourNotifications();

                // this is to determine if new guard tours were downloaded
                // if none were downloaded, we do not need to delete any data
                var doQueries = await RetrieveFromServerAndInsertGuardToursIntoCache(_lastServerFilter);
                // The returned flag is true when a previously cached tour id is missing from the
                // new download. The child tables are purged then, or on every sync when
                // incremental sync is off, and refilled by the pulls below.
                if (doQueries || !_cacheManager.IsIncrementalSyncEnabled())
                {
                    await _cacheManager.PurgeTable<GuardTourScheduleOfficer>(true);
                    await _cacheManager.PurgeTable<GuardTourPatrolActivity>(true);
                    await _cacheManager.PurgeTable<GuardTourPatrolCheckpoint>(true);
                    await _cacheManager.PurgeTable<GuardTourPatrol>(true);
                    await _cacheManager.PurgeTable<GuardTourScheduleNote>(true);
                    await _cacheManager.PurgeTable<DynamicFormData>(true);
                    await _cacheManager.PurgeTable<GuardTourPatrolDynamicFormData>(true);
                    await _cacheManager.PurgeTable<DynamicFormDataDigitalMedia>(true);
                    await _cacheManager.PurgeTable<GuardTourPatrolDigitalMedia>(true);
                    await _cacheManager.PurgeTable<GuardTourPatrolCheckpointDigitalMedia>(true);
                }

                var tasks = new List<Task>();

                // Read after the download, so the pulls below are filtered by the freshly inserted
                // tours rather than the ones deleted.
                var guardTourIds = _dataClient.OfflineDB.Table<GuardTourModel>().Select(g => g.GuardTourId).ToList();

                // The feature check on GuardTourPatrol decides whether all eight pulls can go to
                // the server in one batch request.
                var isDataSyncServer = await _cacheManager.HasDataSyncFeatureAsync<GuardTourPatrol>(Features.BatchPull);
                if (isDataSyncServer)
                {
                    var dynamicFormFieldIds = GetDynamicFormFieldIds();

                    // With no cached tours nothing is queued, and the Task.WhenAll below completes
                    // at once on an empty list.
                    if (guardTourIds.Any())
                    {
                        // Operations without DependOn filter by the tour ids directly. The others
                        // declare DependOn and DependOnProperty so that their {0} filter slot is
                        // filled from the parent type's ids during the batch pull.
                        var pullOperations = new List<PullOperation>
                        {
                            this.GetGuardTourScheduleNotePullRequest(guardTourIds),
                            this.GetGuardTourPatrolPullOperation(guardTourIds),
                            this.GetGuardTourPatrolDigitalMediaPullOperation(),
                            this.GetGuardTourPatrolDynamicFormDataPullOperation(dynamicFormFieldIds),
                            this.GetGuardTourPatrolCheckpointPullOperation(),
                            this.GetGuardTourPatrolCheckpointDigitalMediaPullOperation(),
                            this.GetDynamicFormDataPullRequest(),
                            this.GetDynamicFormDataDigitalMediaPullRequest()
                        };

                        tasks.Add(_cacheManager.PullOfflineSyncTables(syncKey, pullOperations));
                    }
                }
                else
                {
                    // Without data-sync support, the pulls run one after another from parents to
                    // children, so each one reads its parent ids after the earlier pulls finish.
                    await PullGuardTourScheduleNote(syncKey, guardTourIds);
                    await PullGuardTourPatrol(syncKey, guardTourIds);
                    await PullGuardTourPatrolDigitalMedia(syncKey);
                    await PullGuardTourPatrolDynamicFormData(syncKey);
                    await PullGuardTourPatrolCheckpoint(syncKey);
                    await PullGuardTourPatrolCheckpointDigitalMedia(syncKey);
                    await PullDynamicFormData(syncKey);
                    await PullDynamicFormDataDigitalMedia(syncKey);
                }

                // Only the batch path adds a task. In the sequential path every pull has already
                // been awaited, so this completes immediately.
                await Task.WhenAll(tasks);
            }
            catch (DataSyncException ex)
            {
                // Only these four exception types are handled here. The default branch rethrows
                // the original DataSyncException after logging. That rethrow is not caught by the
                // general Exception handler below, because sibling catch clauses do not catch each
                // other's exceptions.
                switch (ex.Type)
                {
                    case DataSyncExceptionType.Concurrency:
                        // Handled without rethrowing, so the method returns whatever notifications
                        // were gathered before the failure, or null if it failed earlier.
                        await ex.CancelAndUpdateLocalAsync();
                        break;
                    case DataSyncExceptionType.Validation:
                        await ex.DiscardLocalAsync();
                        break;
                    case DataSyncExceptionType.Unauthorized:
                        // The status is restored because a failure here does not mean the cache
                        // changed. The authentication manager is then told the session is no
                        // longer valid.
                        CacheStatus = previousCacheStatus;
                        _authenticationManager.SetIsAuthenticated(false);
                        break;
                    case DataSyncExceptionType.ServerDown:
                        CacheStatus = previousCacheStatus;
                        // Same restore as the Unauthorized case, then the server is flagged as
                        // unavailable.
                        _authenticationManager.SetIsServerUnavailable(true, true);
                        break;
                    default:
                        Logger.Log(new Exception($"Error syncing offline data, check WebApi log for detailed error message", ex));
                        throw;
                }
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error syncing offline data, check WebApi log for detailed error message", e));
                throw;
            }
            finally
            {
                // The lock runs on success, on handled errors and on rethrown errors, so the next
                // SyncAsync call always starts a new sync.
                lock (_syncLock)
                {
                    _syncing = null;
                }
            }

            return guardTourStatusNotifications;
        }

        /// <summary>
        /// The filter needs no parent substitution because the tour ids are written into an IN
        /// condition on fk_GuardTourSchedule here, and only active patrols are included.
        /// </summary>
        private PullOperation GetGuardTourPatrolPullOperation(IEnumerable<int> guardTourIds)
        {
            var query = new PullOperation();
            query.DataType = typeof(GuardTourPatrol);
            query.FilterExpression = $"({this.BuildInConditionForQuery("fk_GuardTourSchedule", guardTourIds)}) and IsInactive = False";
            return query;
        }

        private async Task PullGuardTourPatrol(string syncKey, IEnumerable<int> guardTourIds)
        {
            // Returns without pulling when there are no tours. The earlier purge may already have
            // emptied the table.
            if (guardTourIds == null || !guardTourIds.Any())
            {
                return;
            }

            var pullOperation = GetGuardTourPatrolPullOperation(guardTourIds);
            // Null is passed because the filter already contains the ids and has no {0}
            // placeholder.
            var query = pullOperation.CreateSyncQueryOptions(null);
            try
            {
                var guardTourPatrolDataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourPatrol>();
                await guardTourPatrolDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from GuardTourPatrolTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// The {0} placeholder becomes an IN condition on ParentId built from patrol ids. The
        /// string type is given because media parent ids are stored as text.
        /// </summary>
        private PullOperation GetGuardTourPatrolDigitalMediaPullOperation()
        {
            var query = new PullOperation();
            query.DataType = typeof(GuardTourPatrolDigitalMedia);
            query.FilterExpression = "({0}) and IsInactive = False";
            query.DependOn = typeof(GuardTourPatrol);
            query.DependOnProperty = nameof(GuardTourPatrol.GuardTourPatrolId);
            query.FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string));
            return query;
        }

        private async Task PullGuardTourPatrolDigitalMedia(string syncKey)
        {
            // Reads the patrol ids from the sync table, so this must run after PullGuardTourPatrol
            // has refreshed it.
            var dataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourPatrol>();
            var guardTourPatrolIds = await dataSyncTable.Select(p => p.GuardTourPatrolId).ToListAsync();

            if (!guardTourPatrolIds.Any())
            {
                return;
            }

            var pullOperation = GetGuardTourPatrolDigitalMediaPullOperation();
            var query = pullOperation.CreateSyncQueryOptions(guardTourPatrolIds.Cast<object>());
            try
            {
                var digitalMediaDataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourPatrolDigitalMedia>();
                await digitalMediaDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from GuardTourPatrolDigitalMediaTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Checkpoint rows reference their patrol through fk_GuardTourPatrol, an int column, so the
        /// IN list is built from integer patrol ids.
        /// </summary>
        private PullOperation GetGuardTourPatrolCheckpointPullOperation()
        {
            var query = new PullOperation();
            query.DataType = typeof(GuardTourPatrolCheckpoint);
            query.FilterExpression = "({0}) and IsInactive = False";
            query.DependOn = typeof(GuardTourPatrol);
            query.DependOnProperty = nameof(GuardTourPatrol.GuardTourPatrolId);
            query.FilterReplacement = new InOperatorFilterReplacement("fk_GuardTourPatrol", typeof(int));
            return query;
        }

        private async Task PullGuardTourPatrolCheckpoint(string syncKey)
        {
            var dataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourPatrol>();
            var guardTourPatrolIds = await dataSyncTable.Select(p => p.GuardTourPatrolId).ToListAsync();

            if (!guardTourPatrolIds.Any())
            {
                return;
            }

            var pullOperation = GetGuardTourPatrolCheckpointPullOperation();
            var query = pullOperation.CreateSyncQueryOptions(guardTourPatrolIds.Cast<object>());

            try
            {
                var guardTourPatrolCheckpointDataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourPatrolCheckpoint>();
                await guardTourPatrolCheckpointDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from GuardTourPatrolCheckpointTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        private PullOperation GetGuardTourPatrolCheckpointDigitalMediaPullOperation()
        {
            var query = new PullOperation();
            query.DataType = typeof(GuardTourPatrolCheckpointDigitalMedia);
            query.FilterExpression = "({0}) and IsInactive = False";
            query.DependOn = typeof(GuardTourPatrolCheckpoint);
            query.DependOnProperty = nameof(GuardTourPatrolCheckpoint.GuardTourPatrolCheckpointId);
            query.FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string));
            return query;
        }

        private async Task PullGuardTourPatrolCheckpointDigitalMedia(string syncKey)
        {
            // Depends on PullGuardTourPatrolCheckpoint having run first, since the parent ids come
            // from the checkpoint sync table.
            var dataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourPatrolCheckpoint>();
            var guardTourPatrolCheckpointIds = await dataSyncTable.Select(p => p.GuardTourPatrolCheckpointId).ToListAsync();

            if (!guardTourPatrolCheckpointIds.Any())
            {
                return;
            }

            var pullOperation = GetGuardTourPatrolCheckpointDigitalMediaPullOperation();
            var query = pullOperation.CreateSyncQueryOptions(guardTourPatrolCheckpointIds.Cast<object>());
            try
            {
                var guardTourPatrolCheckpointDigitalMediaDataSyncTable = _cacheManager
                    .GetOfflineSyncTable<GuardTourPatrolCheckpointDigitalMedia>();

                await guardTourPatrolCheckpointDigitalMediaDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from GuardTourPatrolCheckpointDigitalMediaTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// The {{0}} escape in the interpolated string leaves a literal {0} slot for the patrol-id
        /// IN condition. With no field ids, the filter becomes 1 = 0, which matches no rows, so an
        /// empty field list never pulls form data for every field.
        /// </summary>
        private PullOperation GetGuardTourPatrolDynamicFormDataPullOperation(IEnumerable<int> dynamicFormFieldIds)
        {
            var query = new PullOperation();
            query.DataType = typeof(GuardTourPatrolDynamicFormData);
            query.FilterExpression = dynamicFormFieldIds != null && dynamicFormFieldIds.Any()
                ? $"({this.BuildInConditionForQuery("fk_DynamicFormField", dynamicFormFieldIds)}) and IsInactive = False and ({{0}})"
                : "1 = 0";
            query.DependOn = typeof(GuardTourPatrol);
            query.DependOnProperty = nameof(GuardTourPatrol.GuardTourPatrolId);
            query.FilterReplacement = new InOperatorFilterReplacement("fk_GuardTourPatrol", typeof(int));
            return query;
        }

        private async Task PullGuardTourPatrolDynamicFormData(string syncKey)
        {
            // Field ids come from the forms downloaded with the tours, so only answers to fields
            // of currently cached forms are pulled.
            var dynamicFormFieldIds = GetDynamicFormFieldIds();
            // Patrol ids come from the cached patrol table through GetGuardTourPatrolCache, so
            // this must follow PullGuardTourPatrol.
            var guardTourPatrolIds = GetGuardTourPatrolCache().Select(g => g.GuardTourPatrolId).ToList();

            // Skips the pull when either list is empty. An empty field list would otherwise
            // produce the 1 = 0 filter, and an empty patrol list would leave the placeholder with
            // no values.
            if (dynamicFormFieldIds.Count == 0 || guardTourPatrolIds.Count == 0)
            {
                return;
            }

            var pullOperation = GetGuardTourPatrolDynamicFormDataPullOperation(dynamicFormFieldIds);
            var query = pullOperation.CreateSyncQueryOptions(guardTourPatrolIds.Cast<object>());

            try
            {
                var guardTourPatrolDynamicFormDataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourPatrolDynamicFormData>();
                await guardTourPatrolDynamicFormDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from GuardTourPatrolDynamicFormData, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Builds the tour-id IN condition on fk_GuardTourSchedule directly into the filter and
        /// includes only active notes.
        /// </summary>
        private PullOperation GetGuardTourScheduleNotePullRequest(IEnumerable<int> guardTourIds)
        {
            var query = new PullOperation();
            query.DataType = typeof(GuardTourScheduleNote);
            query.FilterExpression = $"({this.BuildInConditionForQuery("fk_GuardTourSchedule", guardTourIds)}) and IsInactive = False";
            return query;
        }

        private async Task PullGuardTourScheduleNote(string syncKey, IEnumerable<int> guardTourIds)
        {
            if (guardTourIds == null || !guardTourIds.Any())
            {
                return;
            }

            var pullOperation = GetGuardTourScheduleNotePullRequest(guardTourIds);
            // Passes the tour ids as well, but this filter has no {0} placeholder because the ids
            // are already inside it.
            var query = pullOperation.CreateSyncQueryOptions(guardTourIds.Cast<object>());

            try
            {
                var scheduleNotesDataSyncTable = _cacheManager.GetOfflineSyncTable<GuardTourScheduleNote>();
                await scheduleNotesDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from GuardTourScheduleNoteTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Form data is keyed by its own primary key, so its IN condition uses the
        /// DynamicFormDataId values taken from the link rows in GuardTourPatrolDynamicFormData.
        /// </summary>
        private PullOperation GetDynamicFormDataPullRequest()
        {
            var query = new PullOperation();
            query.DataType = typeof(DynamicFormData);
            query.FilterExpression = "({0}) and IsInactive = False";
            query.DependOn = typeof(GuardTourPatrolDynamicFormData);
            query.DependOnProperty = nameof(GuardTourPatrolDynamicFormData.DynamicFormDataId);
            query.FilterReplacement = new InOperatorFilterReplacement("pk_DynamicFormData", typeof(int));
            return query;
        }

        private async Task PullDynamicFormData(string syncKey)
        {
            // Reads the link table, which PullGuardTourPatrolDynamicFormData has just refreshed,
            // to find which form-data rows to pull.
            var dynamicFormDataIds = GetGuardTourPatrolDynamicFormDataCache().Select(g => g.DynamicFormDataId).ToList();

            if (dynamicFormDataIds.Count == 0)
            {
                return;
            }

            var pullOperation = this.GetDynamicFormDataPullRequest();
            var query = pullOperation.CreateSyncQueryOptions(dynamicFormDataIds.Cast<object>());

            try
            {
                var dynamicFormDataDataSyncTable = _cacheManager.GetOfflineSyncTable<DynamicFormData>();
                await dynamicFormDataDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from DynamicFormDataTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Media for a form answer references the DynamicFormData row through a string ParentId.
        /// </summary>
        private PullOperation GetDynamicFormDataDigitalMediaPullRequest()
        {
            var query = new PullOperation();
            query.DataType = typeof(DynamicFormDataDigitalMedia);
            query.FilterExpression = "({0}) and IsInactive = False";
            query.DependOn = typeof(DynamicFormData);
            query.DependOnProperty = nameof(DynamicFormData.DynamicFormDataId);
            query.FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string));
            return query;
        }

        private async Task PullDynamicFormDataDigitalMedia(string syncKey)
        {
            // Only answers to digital-media fields can own media rows, so other field types are
            // left out of the parent list.
            var digitalMediaDynamicFormDataIds = this._cacheManager.GetOfflineSyncTable<DynamicFormData>().Where(x => x.FieldType == DynamicFormFieldType.DigitalMedia).Select(g => g.DynamicFormDataId).ToList();

            if (digitalMediaDynamicFormDataIds.Count == 0)
            {
                return;
            }

            var pullOperation = GetDynamicFormDataDigitalMediaPullRequest();
            var query = pullOperation.CreateSyncQueryOptions(digitalMediaDynamicFormDataIds.Cast<object>());

            try
            {
                var dynamicFormDataDigitalMediaDataSyncTable = _cacheManager.GetOfflineSyncTable<DynamicFormDataDigitalMedia>();
                await dynamicFormDataDigitalMediaDataSyncTable.PullAsync(syncKey, query);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from DynamicFormDataDigitalMediaTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Deletes every tour-structure table, downloads tours for the filter window, reinserts
        /// them and sets CacheStatus. Returns true only when an id cached before the call is absent
        /// afterwards. For example, before {1,2,3} and after {2,3,4} gives true, while before {1,2}
        /// and after {1,2,3} gives false.
        /// </summary>
        private async Task<bool> RetrieveFromServerAndInsertGuardToursIntoCache(GuardTourServerFilters serverFilters = null)
        {
            // Captured before the delete below, since the return value compares against the ids
            // that were cached before.
            var existingGuardTourModelIds = _dataClient.OfflineDB.Table<GuardTourModel>().Select(p => p.GuardTourId).ToList();

            // The delete happens before the request, so a failed download leaves these tables
            // empty.
            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<GuardTourModel>();
                _dataClient.OfflineDB.DeleteAll<GuardTourScheduledCheckpoint>();
                _dataClient.OfflineDB.DeleteAll<LocationBarcode>();
                _dataClient.OfflineDB.DeleteAll<LocationGeoLocation>();
                _dataClient.OfflineDB.DeleteAll<LocationBeacon>();
                _dataClient.OfflineDB.DeleteAll<LocationNfc>();
                _dataClient.OfflineDB.DeleteAll<LocationDynamicForm>();
                _dataClient.OfflineDB.DeleteAll<DynamicForm>();
                _dataClient.OfflineDB.DeleteAll<DynamicFormField>();
                _dataClient.OfflineDB.DeleteAll<DynamicFormFieldDropdownValue>();
            });

            CacheStatus = CacheStatus.Started;

            ResponseDTO<GuardTourModel> response = null;

            // A filter created here is not stored in _lastServerFilter, so each unfiltered sync
            // computes a new date window.
            if (serverFilters == null)
            {
                serverFilters = new GuardTourServerFilters();
            }

            // Set start date to 12 hours before now in case of timezone differences
            if (serverFilters.StartDate == DateTime.MinValue)
            {
                // DateTime.MinValue marks an unset date. For example, at 14:00 local the window
                // runs from 02:00 today to 02:00 tomorrow local time, a 24-hour span sent as UTC.
                serverFilters.StartDate = DateTime.Now.AddHours(-12).ToUniversalTime();
            }

            // Set end date to 12 hours after now in case of timezone differences
            if (serverFilters.EndDate == DateTime.MinValue)
            {
                serverFilters.EndDate = DateTime.Now.AddHours(12).ToUniversalTime();
            }

            try
            {
                response = await _dataClient.GetAsync<ResponseDTO<GuardTourModel>, GuardTourServerFilters>(serverFilters, GuardTourScheduleUrl);

            }

            catch (Exception e)
            {
                Logger.Log(new Exception($"Error retrieving GuardTour's, filters: {JsonConvert.SerializeObject(serverFilters)}", e));
                // CacheStatus was set to Started just above, so a failed request normally sets
                // CompletedFailed and returns false. ExecuteSyncAsync then purges only if
                // incremental sync is disabled.
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                    return false;
                }
            }

            var newGuardTourModelIds = new List<int>();

            // No results means nothing is inserted. Every previously cached id then counts as
            // missing, and the method returns true if any existed.
            if (response.Results?.Count > 0)
            {
                newGuardTourModelIds = InsertDataFromServerResponse(response.Results);
            }

            CacheStatus = CacheStatus.CompletedSuccessfully;

            return existingGuardTourModelIds.Except(newGuardTourModelIds).Any() == true;
        }

        /// <summary>
        /// Flattens each downloaded tour into its own tables and returns the tour ids in server
        /// order. Insert-or-replace overwrites rows with the same primary key, so a tour or
        /// location shared by several tours is stored once.
        /// </summary>
        private List<int> InsertDataFromServerResponse(List<GuardTourModel> guardtourModels)
        {
            var newGuardTourModelIds = new List<int>();

            WriteToCache(() =>
            {
                foreach (var guardTourModel in guardtourModels)
                {
                    newGuardTourModelIds.Add(guardTourModel.GuardTourId);
                    _dataClient.OfflineDB.InsertOrReplace(guardTourModel);
                    _dataClient.OfflineDB.InsertOrReplaceAll(guardTourModel.Checkpoints);
                    _dataClient.OfflineDB.InsertOrReplaceAll(guardTourModel.LocationGeolocations);
                    _dataClient.OfflineDB.InsertOrReplaceAll(guardTourModel.LocationBeacons);
                    _dataClient.OfflineDB.InsertOrReplaceAll(guardTourModel.LocationBarcodes);
                    _dataClient.OfflineDB.InsertOrReplaceAll(guardTourModel.LocationNfcs);
                    _dataClient.OfflineDB.InsertOrReplaceAll(guardTourModel.LocationDynamicForms);
                    _dataClient.OfflineDB.InsertOrReplaceAll(guardTourModel.DynamicForms);

                    // Form fields and choices are nested inside each form, so they are stored
                    // after the forms themselves.
                    foreach (var dynamicForm in guardTourModel.DynamicForms)
                    {
                        _dataClient.OfflineDB.InsertOrReplaceAll(dynamicForm.Fields);
                        CheckAndInsertDropdownValues(dynamicForm);
                    }

                    // GuardTourScheduleReports can be null due to a bug where a GuardTourScheduleReport is not created 
                    // for one or multiple reports depending upon the older endpoint that used to create one for each 
                    // GuardTourReport type. This is being ignored if the GuardTourScheduleReports is null until the JIRA (TELRETIA200-352) 
                    // is resolved due to the design issue of not being able to go back and fix the other endpoints. 
                    if (guardTourModel.GuardTourScheduleReports != null)
                    {
                        AddGuardTourScheduleReportsToCache(guardTourModel.GuardTourScheduleReports);
                    }
                }
            });

            return newGuardTourModelIds;
        }

        /// <summary>
        /// Returns the field ids of all cached forms, or an empty list without querying fields when
        /// no forms are cached.
        /// </summary>
        private List<int> GetDynamicFormFieldIds()
        {
            var dynamicFormIds = this.GetDynamicFormsCache().Select(g => g.DynamicFormId).ToList();

            if (dynamicFormIds.Count == 0)
            {
                return new List<int>();
            }

            return
                _dataClient.OfflineDB.Table<DynamicFormField>().Where(g => dynamicFormIds.Contains(g.DynamicFormId))
                    .Select(g => g.DynamicFormFieldId).ToList();
        }

        /// <summary>
        /// Only dropdown and radio fields have choice lists to store.
        /// GetGuardTourScheduledCheckpointDynamicFormById reads them back under the same rule.
        /// </summary>
        private void CheckAndInsertDropdownValues(DynamicForm dynamicForm)
        {
            foreach (var field in dynamicForm.Fields)
            {
                if (field.FieldType == DynamicFormFieldType.Dropdown || field.FieldType == DynamicFormFieldType.RadioButton)
                {
                    _dataClient.OfflineDB.InsertOrReplaceAll(field.DropdownValues);
                }
            }
        }

        /// <summary>
        /// Loads field definitions for every group that has the GuardTour module, plus a group id
        /// of -1 request not flagged for mobile. It sends one batched request when supported and
        /// otherwise makes individual calls. Each group's Id must have a value.
        /// </summary>
        private void LoadGuardTourFieldDef()
        {
            var groups = _groupData.GetAllGroupsForModule((int)ZenmerelModuleType.GuardTour);
            if (_fieldDefData.HasBatchSupport)
            {
                var request = groups.Select(x => new List<FieldDefFieldRequest>()
                {
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.GuardTourMain, x.Id.Value, isForMobile: true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.GuardTourMain, x.Id.Value, isForMobile: true),
                    new FieldDefFieldRequest((int)FieldDefPageEnum.Page.GuardTourSchedule, x.Id.Value, isForMobile: true),
                }).SelectMany(x => x)
                .ToList();
                request.Add(new FieldDefFieldRequest((int)FieldDefPageEnum.Page.GuardTourSchedule, -1, isForMobile: false));
                _fieldDefData.SetFieldDefFields(request);

                return;
            }

            foreach (var group in groups)
            {
                _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.GuardTourMain, group.Id.Value, true);
                _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.GuardTourMain, group.Id.Value, true);
                _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.GuardTourSchedule, group.Id.Value, true);
            }

            _fieldDefData.SetFieldDefFields( (int)FieldDefPageEnum.Page.GuardTourSchedule, -1, false);

        }

        /// <summary>
        /// Asks the server for status changes on tours held by this device. The request is skipped
        /// when no tours qualify, and any error is logged and swallowed, so a failure yields an
        /// empty list rather than an exception.
        /// </summary>
        private async Task<List<GuardTourStatusNotification>> GetTourNotifications()
        {
            //Obtain tours assigned to officer thus far so that we can check which tours have been modified in navigator
            var offTourIds = _dataClient.OfflineDB.Table<GuardTourModel>()
                                        .Where(g => g.StatusId != (int)GuardTourPatrolStatus.Complete
                                                    &&  g.StatusId != (int)GuardTourPatrolStatus.Scheduled
                                                    && g.StatusId != (int)GuardTourPatrolStatus.Incomplete)
                                        .Select(g => g.GuardTourId)
                                        .ToList();

            // Tours still in Scheduled status are sent as pending. The ids above include every
            // status except Complete, Scheduled and Incomplete.
            var pendingTourIds = _dataClient.OfflineDB.Table<GuardTourModel>()
                                          .Where(g => g.StatusId == (int)GuardTourPatrolStatus.Scheduled)
                                          .Select(g => g.GuardTourId).ToList();

            var response = new ResponseDTO<GuardTourStatusNotification>();

            try
            {
                if (offTourIds.Count > 0 || pendingTourIds.Count > 0)
                {
                    response = await _dataClient.CreateAsync<ResponseDTO<GuardTourStatusNotification>>(GuardTourStatusNotificationUrl, new
                    {
                        offlineGuardTourIds = offTourIds,
                        pendingGuardTourIds = pendingTourIds
                    });
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            if (response != null && response.Results.Count > 0)
            {
                return response.Results;
            }
            else
            {
                return new List<GuardTourStatusNotification>();
            }
        }

        /// <summary>
        /// Stores each report as a model with the Guid ReportId turned into a string.
        /// GetGuardTourScheduleReportsFromCache parses it back with Guid.Parse.
        /// </summary>
        private void AddGuardTourScheduleReportsToCache(List<GuardTourScheduleReport> guardTourScheduleReports)
        {
            var guardTourScheduleReportModels = new List<GuardTourScheduleReportModel>();

            foreach (var guardTourScheduleReport in guardTourScheduleReports)
            {
                var guardTourScheduleReportModel = new GuardTourScheduleReportModel()
                {
                    ReportId = guardTourScheduleReport.ReportId.ToString(),
                    GuardTourScheduleId = guardTourScheduleReport.GuardTourScheduleId
                };

                guardTourScheduleReportModels.Add(guardTourScheduleReportModel);
            }

            _dataClient.OfflineDB.InsertOrReplaceAll(guardTourScheduleReportModels);
        }

        /// <summary>
        /// Returns an empty list, never null, when the schedule has no stored reports. The callers'
        /// null checks therefore only matter for the count test.
        /// </summary>
        private List<GuardTourScheduleReport> GetGuardTourScheduleReportsFromCache(int guardTourScheduleId)
        {
            var storedGuardTourScheduleReportModels = _dataClient.OfflineDB.Table<GuardTourScheduleReportModel>()
                                                      .Where(g => g.GuardTourScheduleId == guardTourScheduleId)
                                                      .ToList();

            var guardTourScheduleReports = new List<GuardTourScheduleReport>();

            foreach(var guardTourScheduleReportModel in storedGuardTourScheduleReportModels)
            {
                var guardTourScheduleReport = new GuardTourScheduleReport()
                {
                    ReportId = Guid.Parse(guardTourScheduleReportModel.ReportId),
                    GuardTourScheduleId = guardTourScheduleReportModel.GuardTourScheduleId
                };
                guardTourScheduleReports.Add(guardTourScheduleReport);
            }

            return guardTourScheduleReports;
        }
    }
}
