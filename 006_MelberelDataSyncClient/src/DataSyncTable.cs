/*
 * Exposes a sequence of rows as an IQueryable, so LINQ over the table runs through AsQueryable.
 * Inserts, updates, pulls and purges are forwarded to IDataSyncManager for TTable. Queries see
 * whatever the wrapped sequence yields each time it is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Melberel.DataSync.Core;

namespace Melberel.DataSync.Client
{
    public class DataSyncTable<TTable> : IDataSyncTable<TTable> where TTable : class, ISynchronizable
    {
        private readonly IDataSyncManager _dataSyncManager;
        private readonly IEnumerable<TTable> _tableQuery;
        private readonly IQueryable<TTable> _tableQueryable;

        public Type ElementType => _tableQueryable.ElementType;
        public Expression Expression => _tableQueryable.Expression;
        public IQueryProvider Provider => _tableQueryable.Provider;

        public DataSyncTable(IDataSyncManager syncTableManager, IEnumerable<TTable> tableQuery)
        {
            _dataSyncManager = syncTableManager;
            _tableQuery = tableQuery;
            // AsQueryable returns a sequence that is already IQueryable as it is, keeping its
            // provider; any other sequence is wrapped for in-memory LINQ to Objects.
            _tableQueryable = _tableQuery.AsQueryable();
        }

        public IEnumerator<TTable> GetEnumerator() => _tableQueryable.GetEnumerator();

        public async Task InsertOrUpdateAsync(TTable row) => await _dataSyncManager.InsertOrUpdate(row);

        public async Task InsertAsync(TTable row) => await _dataSyncManager.InsertAsync(row);

        public async Task UpdateAsync(TTable row) => await _dataSyncManager.UpdateAsync(row);

        public async Task PullAsync(string syncKey, SyncQueryOptions queryOptions, bool shouldIgnoreDelta = false) =>
            await _dataSyncManager.PullAsync<TTable>(syncKey, queryOptions, shouldIgnoreDelta);

        public async Task PurgeAsync(bool forceFullSync = false) => await _dataSyncManager.PurgeAsync<TTable>(forceFullSync);

        /// <summary>
        /// The non-generic enumerator reads the original sequence directly instead of going through
        /// the queryable wrapper.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => _tableQuery.AsEnumerable().GetEnumerator();
    }
}
