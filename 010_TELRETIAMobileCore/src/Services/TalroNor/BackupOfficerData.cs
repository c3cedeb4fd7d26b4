/*
 * Keeps backup officers for all groups in the offline database, and fetches one daily event's
 * officers directly from the server. It also manages a separate local table of
 * DailyEventBackupOfficerSQLite records through insert, update, delete and clear calls. The static
 * CacheStatus is shared by all instances and stops repeated full loads.
 */
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class BackupOfficerData : BaseData
    {
        readonly IDataClient _dataClient = DI.Get<IDataClient>();

        private const string BackupOfficerAllGroupsUrl = "/api/officers?groupId=-1";
        private const string BackupOfficerUrl = "/api/officers/";
        public static CacheStatus CacheStatus { get; set; }

        public async Task LoadBackupOfficerData()
        {
            // Only a successful earlier load skips the work. A status of Started or
            // CompletedFailed reloads, so a second call made while a load is still running also
            // proceeds.
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
                return;

            // The old rows are removed first, so a failed download leaves the table empty.
            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<DailyEventBackupOfficer>();
            });

            CacheStatus = CacheStatus.Started;

            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<DailyEventBackupOfficer>>(BackupOfficerAllGroupsUrl, true);

                if (response.Results != null && response.Results.Count > 0)
                {
                    WriteToCache(() =>
                    {
                        _dataClient.OfflineDB.InsertAll(response.Results, true);
                    });
                }
                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);

                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                    CacheStatus = CacheStatus.CompletedFailed;
            }
        }

        /// <summary>
        /// Returns null both for a missing id, without any request, and for a request that throws,
        /// so callers cannot tell these cases apart from the result.
        /// </summary>
        public async Task<ResponseDTO<DailyEventBackupOfficer>> GetOfficersByDailyEventId(int? dailyEventId)
        {
            if (!dailyEventId.HasValue)
                return null;

            ResponseDTO<DailyEventBackupOfficer> response = null;
            DailyEventBackupOfficerRequest request = new DailyEventBackupOfficerRequest
            {
                Officer = new DailyEventBackupOfficer
                {
                    DailyEventId = dailyEventId
                }
            };

            try
            {
                response = await _dataClient.GetAsync<ResponseDTO<DailyEventBackupOfficer>, DailyEventBackupOfficerRequest>(request, BackupOfficerUrl);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return response;
        }

        public bool SaveOfficerToCache(DailyEventBackupOfficerSQLite officerToSave)
        {
            try
            {
                // An id of zero or less marks a record not yet stored, which is inserted. A
                // positive id updates the existing row with that key.
                if (officerToSave.OfficerSQLiteId <= 0)
                {
                    _dataClient.OfflineDB.Insert(officerToSave);
                }
                else
                    _dataClient.OfflineDB.Update(officerToSave);

                return true;
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return false;
            }
        }

        public bool DeleteOfficerFromCache(int officerId)
        {
            try
            {
                // Deletes by primary key. The result is true as long as nothing throws, even when
                // no row has that id.
                _dataClient.OfflineDB.Delete<DailyEventBackupOfficerSQLite>(officerId);

                return true;
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return false;
            }
        }

        public bool SaveAllNewOfficersToCache(List<DailyEventBackupOfficerSQLite> officers)
        {
            try
            {
                // Returns false and logs the error if the insert throws; the list is passed
                // through as given.
                _dataClient.OfflineDB.InsertAll(officers, true);
                return true;
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return false;
            }
        }

        public List<DailyEventBackupOfficerSQLite> GetOfficersCacheSQLite()
        {
            // Reads every locally stored officer, with no filter by event or group.
            return _dataClient.OfflineDB.Table<DailyEventBackupOfficerSQLite>().ToList();
        }

        public void ClearCacheSQLite()
        {
            _dataClient.OfflineDB.DeleteAll<DailyEventBackupOfficerSQLite>();
        }
    }
}
