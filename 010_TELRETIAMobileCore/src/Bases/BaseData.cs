/*
 * Base class for data classes that pull server data and keep it in the offline database. LoadDelta
 * fetches a table's rows changed since the sync time stored for that type in TableCacheStatus and
 * hands them to a callback. BuildInConditionForQuery builds SQL IN filters. Retry and WriteToCache
 * rerun failing work, WriteToCache under the shared offline write lock, and record failures in
 * LastException. Sync lets only one TrySync run at a time. TrySync awaits the overridable
 * ExecuteSyncAsync, reports progress through the caller's status setter and handles each
 * DataSyncException type in its own way.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Services.DataManagement;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using Plugin.Connectivity;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Portable.DTO;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TELRETIA.Mobile.Core.Bases
{
    public class BaseData : IBaseData
    {
        /// <summary>
        /// Retry sets this on every failed attempt and never resets it on success, so it can still
        /// hold an error from an attempt that later succeeded; ClearLastException resets it.
        /// </summary>
        public Exception LastException { get; protected set; } = null;
        public bool HasException
        {
            get
            {
                return LastException != null;
            }
        }

        public virtual void ClearFeatureFlags()
        {
        }

        public void ClearLastException()
        {
            LastException = null;
        }

        /// <summary>
        /// Pulls rows of TTable changed since the recorded sync time and passes them to callback.
        /// The status row is keyed by typeof(TTable).Name, so two types with the same simple name
        /// share one timestamp. With no row, the request has no query string and asks for the full
        /// list.
        /// </summary>
        protected async Task<CacheStatus> LoadDelta<TTable>(IDataClientBase dataClient, string baseUrl, Action<List<TTable>> callback)
        {
            try
            {
                string deltaUrl = string.Empty;
                var cacheStatus = dataClient.OfflineDB.Table<TableCacheStatus>().FirstOrDefault(x => x.TableName == typeof(TTable).Name);
                if (cacheStatus != null)
                {
                    // A '?' is appended directly, so baseUrl is expected to carry no query string
                    // of its own.
                    deltaUrl = "?lastSynced=" + cacheStatus.LastSynced.ToString("yyyy-MM-dd'T'HH:mm:ss.fffZ");
                }

                var callResult = await dataClient.GetAsync<ResponseDTO<TTable>>(baseUrl + deltaUrl, true);

                // The callback is skipped when the call returns null, null results or no rows.
                if (callResult?.Results?.Count > 0)
                {
                    System.Console.WriteLine($"Loaded {callResult.Results.Count} {typeof(TTable).Name}");
                    callback?.Invoke(callResult.Results);
                }

                // The timestamp is recorded even when no rows came back. It is not recorded when
                // the call or the callback throws, so the next pull starts again from the older
                // time.
                var item = new TableCacheStatus { TableName = typeof(TTable).Name, LastSynced = DateTime.UtcNow };

                dataClient.OfflineDB.InsertOrReplace(item);

                return CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return CacheStatus.CompletedFailed;
            }
        }

        /// <summary>
        /// Joins items into IN clauses of at most 1000 values, linked by OR. For column "Id", 2500
        /// ints and the default pattern the result is "Id IN (1,...,1000) OR Id IN (1001,...,2000)
        /// OR Id IN (2001,...,2500)". A pattern of "'{0}'" with separator "','" quotes string
        /// values.
        /// </summary>
        protected string BuildInConditionForQuery<T>(string column, IEnumerable<T> items, string pattern = "{0}", string separator = ",")
        {
            const int CHUNK_SIZE = 1000; // Adjust the chunk size based on SQLite limitations

            var queryBuilder = new StringBuilder();

            // items is counted on every pass and enumerated again for each chunk; an empty
            // sequence gives an empty string.
            for (var offset = 0; offset < items.Count(); offset += CHUNK_SIZE)
            {
                var count = items.Count() - offset;
                if (count > CHUNK_SIZE)
                    count = CHUNK_SIZE;

                var chunk = offset > 0 ? items.Skip(offset).Take(count) : items.Take(count);
                if (queryBuilder.Length > 0)
                {
                    queryBuilder.Append(" OR ");
                }
                // The interpolation puts column and pattern into the format string; AppendFormat
                // then fills pattern's {0} with the joined chunk.
                queryBuilder.AppendFormat($"{column} IN ({pattern})", string.Join(separator, chunk));
            }

            return queryBuilder.ToString();
        }

        #region Retry

        /// <summary>
        /// Runs action up to retries times, passing the 0-based attempt number, and returns true on
        /// the first success. The final failure is logged and rethrown; with throwException false,
        /// the method returns false instead. A retries value of 0 or less returns false without
        /// running action.
        /// </summary>
        protected bool Retry(Action<int> action, int retries = 3, bool throwException = true)
        {
            for (var retry = 0; retry < retries; retry++)
            {
                try
                {
                    action.Invoke(retry);
                    return true;
                }
                catch (Exception ex)
                {
                    LastException = ex;

                    if (retry + 1 == retries)
                    {
                        Logger.Log(new Exception($"Maximum number of retries hit ({retry + 1} times): {ex.Message}", ex));

                        if (throwException)
                        {
                            throw;
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Grants a retry while retryCount is below 5 and increments the count. TrySync starts the
        /// count at 1, so a concurrency conflict is retried 4 times, 5 attempts in all. Once the
        /// limit is hit, retry is returned unchanged, which is false in TrySync.
        /// </summary>
        protected bool CanRetry(ref bool retry, ref int retryCount)
        {
            if (retryCount < 5)
            {
                retry = true;
                retryCount++;
            }
            return retry;
        }

        #endregion

        #region Sync

        /// <summary>
        /// Guards the check-and-start of _syncing in Sync.
        /// </summary>
        private readonly object _syncLock = new object();
        /// <summary>
        /// An override supplies the sync work that TrySync awaits; this version completes at once.
        /// </summary>
        protected virtual Task ExecuteSyncAsync(object state)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Callers who come in while a sync is running get the same task instead of starting
        /// another. TrySync clears _syncing when it ends; a task that ended before it was stored
        /// is not handed back.
        /// </summary>
        protected Task Sync(Func<CacheStatus> cacheStatusGetter, Action<CacheStatus> cacheStatusSetter, IAuthenticationManager authenticationManager, object state = null)
        {
            lock (_syncLock)
            {
                if (_syncing?.IsCompleted == false)
                {
                    return _syncing;
                }

                // TrySync runs synchronously up to its first pending await while the lock is still
                // held.
                _syncing = TrySync(cacheStatusGetter, cacheStatusSetter, authenticationManager, state);
            }

            return _syncing;
        }

        /// <summary>
        /// The running TrySync task, or null; TrySync's finally block also clears it.
        /// </summary>
        private Task _syncing;

        /// <summary>
        /// Runs action under OfflineDatabase.WriteCacheLock using Retry's defaults: up to 3
        /// attempts, taking the lock again on each one, then rethrowing the last error.
        /// </summary>
        protected void WriteToCache(Action action)
        {
            Retry(retry =>
            {
                lock (OfflineDatabase.WriteCacheLock)
                {
                    action.Invoke();
                }
            });
        }

        /// <summary>
        /// Same as above, except the action receives the 0-based attempt number.
        /// </summary>
        protected void WriteToCache(Action<int> action)
        {
            Retry(retry =>
            {
                lock (OfflineDatabase.WriteCacheLock)
                {
                    action.Invoke(retry);
                }
            });
        }

        private async Task TrySync(Func<CacheStatus> cacheStatusGetter, Action<CacheStatus> cacheStatusSetter, IAuthenticationManager authenticationManager, object state)
        {
            // Kept so that an unauthorized or server-down error can put back the status shown
            // before this sync.
            CacheStatus previousCacheStatus = cacheStatusGetter.Invoke();
            bool retry = true;
            int retryCount = 1;
            while (retry)
            {
                retry = false;

                try
                {
                    cacheStatusSetter.Invoke(CacheStatus.Started);
                    await ExecuteSyncAsync(state);
                    cacheStatusSetter.Invoke(CacheStatus.CompletedSuccessfully);
                    break;
                }
                catch (DataSyncException ex)
                {
                    switch (ex.Type)
                    {
                        case DataSyncExceptionType.Concurrency:
                            await ex.OverwriteServerChangesAsync();

                            if (CanRetry(ref retry, ref retryCount)) continue;

                            cacheStatusSetter.Invoke(CacheStatus.CompletedFailed);

                            throw;

                        // continue with retry still false ends the loop. A validation error is
                        // therefore not retried, and the task ends without throwing, with status
                        // CompletedFailed.
                        case DataSyncExceptionType.Validation:
                            cacheStatusSetter.Invoke(CacheStatus.CompletedFailed);

                            await ex.DiscardLocalAsync();

                            continue;

                        // This case and ServerDown do not throw: the task ends normally after the
                        // status is restored and the authentication manager is updated.
                        case DataSyncExceptionType.Unauthorized:
                            cacheStatusSetter.Invoke(previousCacheStatus);
                            authenticationManager.SetIsAuthenticated(false, null);
                            break;

                        case DataSyncExceptionType.ServerDown:
                            cacheStatusSetter.Invoke(previousCacheStatus);
                            authenticationManager.SetIsServerUnavailable(true, true);
                            break;

                        default:
                            cacheStatusSetter.Invoke(CacheStatus.CompletedFailed);

                            Logger.Log(new Exception("Error syncing offline data, check WebApi log for detailed error message", ex));

                            throw;
                    }
                }
                catch (Exception ex)
                {
                    cacheStatusSetter.Invoke(CacheStatus.CompletedFailed);

                    Logger.Log(new Exception("Error syncing offline data, check WebApi log for detailed error message", ex));

                    throw;
                }
                finally
                {
                    // Only the final pass clears _syncing; a pass that is about to retry leaves it
                    // set, so new callers keep receiving this task.
                    if (retry == false)
                    {
                        _syncing = null;
                    }
                }
            }
        }
        #endregion
    }
}
