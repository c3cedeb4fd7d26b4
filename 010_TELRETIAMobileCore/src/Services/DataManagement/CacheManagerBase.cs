/*
 * Decides when the offline cache must be downloaded again and wraps the shared data-sync manager
 * used to reach offline sync tables. Concrete subclasses supply the actual download, the
 * cache-status checks and the table setup. The stored offline start time decides freshness: it is
 * cleared before each download and stamped with the current time only when the subclass then
 * reports success. ReloadCache retries LoadCache, and DefineDataSyncConfiguration builds the sync
 * client, authentication and SQLite storage from a data client.
 */
using System;
using Common.Mobile.Core.Interfaces;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Bases;
using System.Linq.Expressions;
using Common.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using Melberel.DataSync.Client;
using Melberel.DataSync.Client.Storage.SQLite;
using Melberel.DataSync.Core;
using Plugin.Connectivity.Abstractions;
using SQLite;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;

namespace TELRETIA.Mobile.Core.Services.DataManagement
{
    /// <summary>
    /// Subclasses supply the actual download (the parameterless LoadCache), the success and error
    /// checks, and the offline table setup; this base decides when a download runs and records its
    /// time.
    /// </summary>
    public abstract class CacheManagerBase : ICacheManagerBase, ICacheCompletionHandler
    {
        protected readonly IApplicationSettings _applicationSettings;
        protected readonly IDataSyncManager _dataSyncManager;
        protected readonly IConnectivity _connectivityManager;

        public abstract void Reset( );
        public abstract bool IsUserLoggedIn();
        public abstract void ResetCacheStatus();
        public abstract bool IsCacheWithErrors();
        public abstract void CreateOfflineTables();
        public abstract void DeleteOfflineTables(bool deleteTablesWithDeltaSync);
        public abstract void CreatePrirotixOfflineTables();
        public abstract void DeletePrirotixOfflineTables();
        public abstract bool IsCacheCompletedSuccessfully();
        protected abstract Task LoadCache();

        protected abstract void SetOfflineModeCache();

        protected CacheManagerBase(IApplicationSettings applicationSettings, IDataSyncManager dataSyncManager, IConnectivity connectivityManager)
        {
            _applicationSettings = applicationSettings;
            _dataSyncManager = dataSyncManager;
            _connectivityManager = connectivityManager;
        }

        /// <summary>
        /// Reads fresh settings on every call. An unset start time (DateTime.MinValue, as written
        /// by ClearOfflineStartDateTime) counts as fresh and returns true.
        /// </summary>
        public bool IsCacheNewerThan24Hours()
        {
            _applicationSettings.Load();
            if (_applicationSettings.OfflineEnableStartDateTime > DateTime.MinValue)
            {
                // If the cache was stamped at 09:00, this returns false from 09:00 the next day,
                // because the boundary is inclusive.
                if (_applicationSettings.OfflineEnableStartDateTime.AddHours(24) <=DateTime.Now)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Settings are loaded before the one value is changed, so the following Save writes
        /// current values back along with the new start time.
        /// </summary>
        public void SetOfflineStartDateTime(DateTime offlineStartDateTime)
        {
            _applicationSettings.Load();
            _applicationSettings.OfflineEnableStartDateTime = offlineStartDateTime;
            _applicationSettings.Save();
        }

        public void ClearOfflineStartDateTime()
        {
            SetOfflineStartDateTime(DateTime.MinValue); ;
        }

        /// <summary>
        /// Returns false at once when there is no connection, and leaves the stored time alone. A
        /// fresh cache that is marked complete returns true without downloading, unless
        /// forceCacheDownload is set. Any other case downloads again.
        /// </summary>
        public async virtual Task<bool> LoadCache(bool forceCacheDownload)
        {
            if (!_connectivityManager.IsConnected)
                return false;

            if (IsCacheNewerThan24Hours())
            {
                if (IsCacheCompletedSuccessfully() && !forceCacheDownload)
                    return true;
            }

            // The stamp stays at MinValue unless the download below succeeds, so a failed or
            // partial load is never recorded as a fresh cache.
            ClearOfflineStartDateTime();

            try
            {
                Analytics.TrackEvent("Load Cache");
                await LoadCache();
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            // Success depends only on the status the subclass reports. An exception from the
            // download above has already been logged and swallowed, so it does not decide the
            // result.
            if (IsCacheCompletedSuccessfully())
            {
                SetOfflineStartDateTime(DateTime.Now);
                return true;
            }

            return false;
        }

        public void ForceSetOfflineModeCacheStatus()
        {
            SetOfflineModeCache();
        }

        /// <summary>
        /// Calls LoadCache up to maxRetries times and stops at the first true result. Each retry
        /// re-runs the connectivity and freshness checks.
        /// </summary>
        public async Task<bool> ReloadCache(bool forceCacheDownload, int maxRetries = 3)
        {
            int retry = 0;
            while (retry < maxRetries)
            {
                try
                {
                    Analytics.TrackEvent("Reload Cache");

                    if (await LoadCache(forceCacheDownload))
                        break;
                }
                catch (Exception e)
                {
                    Logger.Log(e);
                }

                retry++;
            }

            // With maxRetries 3, success on the second try leaves retry at 1 and returns true,
            // while three failures leave it at 3 and return false. A maxRetries of 0 or less never
            // tries and returns false.
            if (retry >= maxRetries)
                return false;

            return true;
        }

        public async Task<bool> HasSupportForOfflineSyncTable<TOfflineSyncTable>()
            where TOfflineSyncTable : ISynchronizable
        {
            var hasOfflineSyncSupport = await _dataSyncManager.HasSupportFor<TOfflineSyncTable>();
            return hasOfflineSyncSupport;
        }

        public IDataSyncTable<TOfflineSyncTable> GetOfflineSyncTable<TOfflineSyncTable>() 
            where TOfflineSyncTable : class, ISynchronizable, new()
        {
            return _dataSyncManager.GetTable<TOfflineSyncTable>();
        }

        public IDataSyncTable<TOfflineDigitalMediaSyncTable> GetDigitalMediaOfflineSyncTable<TOfflineDigitalMediaSyncTable>(Type tableType) where TOfflineDigitalMediaSyncTable : class , IBinarySynchronizable
        {
            IDataSyncTable<TOfflineDigitalMediaSyncTable> table = _dataSyncManager.GetBinaryTable<TOfflineDigitalMediaSyncTable>(tableType);
            return table;
        }

        /// <summary>
        /// A failure to purge is logged with the table type's name and is not rethrown, so callers
        /// cannot tell whether the purge happened.
        /// </summary>
        public async Task PurgeTable<TOfflineSyncTable>(bool forceFullSync = false)
            where TOfflineSyncTable : class, ISynchronizable, new()
        {
            try
            {
                IDataSyncTable<TOfflineSyncTable> offlineSyncTable = GetOfflineSyncTable<TOfflineSyncTable>();
                await offlineSyncTable.PurgeAsync(forceFullSync);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception("Error purging data from " + typeof(TOfflineSyncTable).Name, e));
            }
        }

        public async Task PushOfflineSyncTables()
        {
           await _dataSyncManager.PushAsync();
        }
        public async Task PullOfflineSyncTables(string syncKey, List<PullOperation> operations, bool isForSearchResult = false)
        {
            await _dataSyncManager.PullAsync(syncKey, operations, isForSearchResult);
        }

        public bool IsIncrementalSyncEnabled()
        {
            return _dataSyncManager.Configuration.EnableIncrementalSync;
        }

        public Task<bool> HasDataSyncFeatureAsync<TTable>(Features batchPull) where TTable : class, ISynchronizable
        {
            return _dataSyncManager.HasFeature<TTable>(batchPull);
        }

        /// <summary>
        /// Skipped, returning an already completed task, when canLoad is false or this part of the
        /// cache is already CompletedSuccessfully. Otherwise the data service is resolved from DI
        /// and its feature flags are cleared, then the expression is compiled on every call and
        /// invoked with that service.
        /// </summary>
        public Task LoadCacheFor<TData>(CacheStatus status, Expression<Func<TData, Task>> downloadTask, bool canLoad = true) where TData : class , IBaseData
        {
            if(canLoad && status != CacheStatus.CompletedSuccessfully)
            {
                TData d = DI.Get<TData>();
                d.ClearFeatureFlags();
                return downloadTask.Compile()(d);
            }
            else
                return Task.FromResult<object>(null);
        }

        /// <summary>
        /// The HTTP client must be created before custom headers can be set on it. A blank or
        /// whitespace AuthorizationHeader adds no header at all. Incremental sync and background
        /// upload are always switched on.
        /// </summary>
        protected static void DefineDataSyncConfiguration(DataSyncConfiguration cfg, string url, IDataSyncManager dataSyncManager, IDataClientBase dataClient, IDataSyncUploadHandler dataSyncUploadHandler)
        {
            cfg.Client = new DataSyncHttpClient(url, dataSyncManager);

            if (!string.IsNullOrWhiteSpace(dataClient.AuthorizationHeader))
            {
                cfg.Client.ConfigureCustomHeaders(new Dictionary<string, string>()
                    { { "Authorization", dataClient.AuthorizationHeader } });
            }

            cfg.EnableIncrementalSync = true;
            cfg.EnableBackgroundUpload = true;
            cfg.UploadHandler = dataSyncUploadHandler;

            // The authentication provider is chosen by which of the two IDataClient interfaces the
            // client implements. A client implementing neither leaves AuthenticationProvider
            // unset.
            if (dataClient is TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient)
            {
                cfg.AuthenticationProvider = dataClient as TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient;
            }
            else if (dataClient is TELRETIA.Mobile.Core.Services.iTrak.DataManagement.IDataClient)
            {
                cfg.AuthenticationProvider = dataClient as TELRETIA.Mobile.Core.Services.iTrak.DataManagement.IDataClient;
            }

            // OfflineDB is cast to SQLiteConnection, and the write lock is passed by reference, so
            // the storage works on the same static OfflineDatabase field and not on a copy of it.
            cfg.Storage = new DataSyncSQLiteStorage((SQLiteConnection)dataClient.OfflineDB, ref OfflineDatabase.WriteCacheLock); ;
            cfg.Logger = s => Console.WriteLine(s);
        }

    }

}
