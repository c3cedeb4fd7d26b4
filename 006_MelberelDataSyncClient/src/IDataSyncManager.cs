/*
 * Declares the client's sync contract: setting it up with Init, registering row and binary table
 * types, writing rows locally, pushing and pulling changes, purging tables, and tracking binary
 * uploads and downloads. Most write and sync operations come in both a generic form and a form
 * taking a Type plus an ISynchronizable row. State is exposed through IsInitialized,
 * Configuration, LastSyncDate and the SyncChanged event.
 */
using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    public interface IDataSyncManager
    {
        event EventHandler SyncChanged;

        bool IsInitialized { get; }

        IDataSyncConfiguration Configuration { get; }

        DateTime LastSyncDate { get; }

        /// <summary>
        /// The callback receives a concrete DataSyncConfiguration to fill in, while the
        /// Configuration property is typed as the IDataSyncConfiguration interface.
        /// </summary>
        void Init(Action<DataSyncConfiguration> configuration);

        void Clear();

        void ConfigureSyncFor<TTable>(bool deleteExistingData = true) where TTable : ISynchronizable;

        /// <summary>
        /// A call with two bools, such as ConfigureSyncFor&lt;T&gt;(true, false), binds to this
        /// overload rather than the three-parameter one, because C# prefers the candidate that
        /// needs no default argument, so the first bool means enableLazyLoading; reaching the other
        /// overload needs three arguments or named ones.
        /// </summary>
        void ConfigureSyncFor<TBinaryTable>(bool enableLazyLoading, bool deleteExistingData = true) where TBinaryTable : IBinarySynchronizable;

        /// <summary>
        /// A binary table whose inserts keep a key already set and generate one only when unset.
        /// It is lazily loaded unless told otherwise: its rows keep their data, and stay active, while
        /// their binaries upload.
        /// </summary>
        void ConfigureSyncFor<TBinaryTable>(bool generateIdIfUnset, bool deleteExistingData, bool enableLazyLoading = true) where TBinaryTable : IBinarySynchronizable;

        void OverwriteServerChanges(Type table, ISynchronizable row);

        bool HasPendingSyncChanges();

        Task<bool> HasSupportFor<TTable>() where TTable : ISynchronizable;

        Task<bool> HasFeature<TTable>(Features feature) where TTable : ISynchronizable;

        Task PushAsync();

        Task PullAsync(string syncKey, IEnumerable<PullOperation> operations, bool shouldIgnoreDelta = false);

        Task PullAsync<TTable>(string syncKey, SyncQueryOptions queryOptions, bool shouldIgnoreDelta = false) where TTable : ISynchronizable;

        Task PurgeAsync<TTable>(bool forceFullSync = false) where TTable : class, ISynchronizable;

        Task InsertOrUpdate<TTable>(TTable row) where TTable : ISynchronizable;

        Task InsertOrUpdate(Type table, ISynchronizable row);

        Task InsertAsync<TTable>(TTable row) where TTable : ISynchronizable;

        Task InsertAsync(Type table, ISynchronizable row);

        Task UpdateAsync<TTable>(TTable row) where TTable : ISynchronizable;

        Task UpdateAsync(Type table, ISynchronizable row);

        Task RollbackUpdateAsync(Type table, ISynchronizable row);

        IDataSyncTable<TTable> GetTable<TTable>() where TTable : class, ISynchronizable, new();

        IDataSyncTable<TTable> GetBinaryTable<TTable>(Type tableType) where TTable : class, IBinarySynchronizable;

        /// <summary>
        /// The token comes back through an out parameter, so it must be assigned before the call
        /// returns and is available before the Task completes.
        /// </summary>
        Task ListenToDownloadEvents(IBinarySynchronizable row, Action<long, long> progressCallback, out CancellationTokenSource userToken);

        void RestoreBinaryUploadQueue(bool force = false);

        bool IsUploading(IBinarySynchronizable binary);

        bool IsDownloading(IBinarySynchronizable binary);

        Task DownloadBinary(Type table, IBinarySynchronizable row, Action<long, long> progressCallback = null, CancellationTokenSource userToken = null);

        IList<IDataSyncBinaryUpload> GetPendingUploads();
    }
}
