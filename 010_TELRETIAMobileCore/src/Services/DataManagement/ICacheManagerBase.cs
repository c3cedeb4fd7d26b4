/*
 * Contract for the offline cache manager. It creates and deletes offline tables, tracks cache
 * status and an offline start time, pushes and pulls sync tables, and purges tables. It also loads
 * or reloads the cache.
 */
using Common.Mobile.Core.Services.DataManagement;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Models.iTrak;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.DataManagement
{
    public interface ICacheManagerBase : ICacheCompletionHandler
    {
		void Reset();
		bool IsUserLoggedIn();
		void SetOfflineStartDateTime(DateTime offlineStartDateTime);
		void ClearOfflineStartDateTime();
		void ResetCacheStatus();
		bool IsCacheWithErrors();
		void CreateOfflineTables();
		void DeleteOfflineTables(bool deleteTablesWithDeltaSync);
		bool IsIncrementalSyncEnabled();
		/// <summary>
		/// Takes a Features value naming a batch pull, and answers asynchronously for table type
		/// TTable.
		/// </summary>
		Task<bool> HasDataSyncFeatureAsync<TTable>(Features batchPull) where TTable : class, ISynchronizable;
		Task PushOfflineSyncTables();
		Task PullOfflineSyncTables(string syncKey, List<PullOperation> operations, bool isForSearchResult = false);
		void CreatePrirotixOfflineTables();
		void DeletePrirotixOfflineTables();
		IDataSyncTable<TOfflineSyncTable> GetOfflineSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : class, ISynchronizable, new();
		/// <summary>
		/// Unlike GetOfflineSyncTable, this takes the table's Type as an argument, and its type
		/// parameter must be binary-synchronizable.
		/// </summary>
		IDataSyncTable<TOfflineDigitalMediaSyncTable> GetDigitalMediaOfflineSyncTable<TOfflineDigitalMediaSyncTable>(Type tableType) where TOfflineDigitalMediaSyncTable : class, IBinarySynchronizable;
		Task PurgeTable<TOfflineSyncTable>(bool forceFullSync = false) where TOfflineSyncTable : class, ISynchronizable, new();
		Task<bool> HasSupportForOfflineSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : ISynchronizable;

		Task<bool> LoadCache(bool forceCacheDownload);
		void ForceSetOfflineModeCacheStatus();
		/// <summary>
		/// maxRetries defaults to 3 attempts.
		/// </summary>
		Task<bool> ReloadCache(bool forceCacheDownload, int maxRetries = 3);
		/// <summary>
		/// Takes the status to use and an expression naming a download method on TData, which must
		/// implement IBaseData; canLoad defaults to true.
		/// </summary>
		Task LoadCacheFor<TData>(Bases.CacheStatus status, Expression<Func<TData, Task>> downloadTask, bool canLoad = true) where TData : class, Bases.IBaseData;
	}
}
