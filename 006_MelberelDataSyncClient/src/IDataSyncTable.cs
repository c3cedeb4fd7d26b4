/*
 * Declares a typed table that can be queried with LINQ, since it extends IQueryable, and that
 * writes, pulls and purges rows of its one type.
 */
using Melberel.DataSync.Core;
using System.Linq;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    public interface IDataSyncTable<TTable> : IQueryable<TTable> where TTable : ISynchronizable
    {
        Task InsertOrUpdateAsync(TTable row);

        Task InsertAsync(TTable row);

        Task UpdateAsync(TTable row);

        Task PullAsync(string syncKey, SyncQueryOptions queryOptions, bool shouldIgnoreDelta = false);

        Task PurgeAsync(bool forceFullSync = false);
    }
}
