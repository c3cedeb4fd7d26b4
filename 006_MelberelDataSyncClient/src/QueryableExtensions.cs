using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Async reads over a sync table's queries; the query runs on a worker thread, away from the
    /// caller's.
    /// </summary>
    public static class QueryableExtensions
    {
        public static Task<List<T>> ToListAsync<T>(this IQueryable<T> source)
        {
            return Task.Run(() => source.ToList());
        }
    }
}
