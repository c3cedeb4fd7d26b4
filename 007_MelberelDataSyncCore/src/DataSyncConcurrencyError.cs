/*
 * Concurrency error whose Entries hold server-side records; the push executor reads the first
 * entry's Version before it retries.
 */
using System.Collections.Generic;

namespace Melberel.DataSync.Core
{
    public class DataSyncConcurrencyError : DataSyncError
    {
        public List<object> Entries { get; set; }

        public DataSyncConcurrencyError()
        {
            Entries = new List<object>();
        }
    }
}
