/*
 * Query settings for the backend; PullOperation fills them with the expanded filter, the sort and
 * the paging values.
 */
namespace Melberel.DataSync.Core
{
    public class SyncQueryOptions
    {
        public string FilterExpression { get; set; }
        public string SortExpression { get; set; }
        public int? PageSize { get; set; }
        public int? Page { get; set; }
    }
}
