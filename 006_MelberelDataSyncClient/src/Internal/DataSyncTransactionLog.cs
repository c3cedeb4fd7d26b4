/*
 * Represents one pending local change to a table row, identified by table name and Guid key.
 * ToBatchOperationEnvelope packs it for sending, with the row serialized to JSON.
 */
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melberel.DataSync.Client.Internal
{
    internal sealed class DataSyncTransactionLog
    {
        public int Id { get; set; }
        public string TableName { get; set; }
        public Guid Key { get; set; }
        public DataSyncTransactionOperation Operation { get; set; }
        public DateTime RecordDate { get; set; }
        public string LastError { get; set; }
        public bool IsTemporary { get; set; }

        public DataSyncTransactionLog()
        {
            // Local time, not UTC; the envelope copies it unchanged.
            RecordDate = DateTime.Now;
        }

        /// <summary>
        /// Operation is cast to DataSyncOperation by numeric value, so the two enums must keep
        /// matching values. Null dependents become an empty list and duplicates are removed, e.g.
        /// [3,3,5] becomes [3,5].
        /// </summary>
        public BatchOperationEnvelope ToBatchOperationEnvelope(object row, List<int> dependents = null)
        {
            return new BatchOperationEnvelope
            {
                TransactionLogId = Id,
                Key = Key,
                RecordDate = RecordDate,
                Operation = (DataSyncOperation)Operation,
                DataType = row.GetType(),
                Data = JsonConvert.SerializeObject(row),
                Dependents = (dependents ?? new List<int>()).Distinct().ToList()
            };
        }
    }
}
