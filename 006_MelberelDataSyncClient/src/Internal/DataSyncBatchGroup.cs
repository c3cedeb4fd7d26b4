/*
 * Gathers the work for one table in a batch: transaction log entries with their rows, lazy binary
 * uploads, and the envelopes to send, all keyed or listed under one table name.
 */
using System.Collections.Generic;
using Melberel.DataSync.Core;

namespace Melberel.DataSync.Client.Internal
{
    internal class DataSyncBatchGroup
    {
        public ISynchronizable ReferenceTable { get; }
        public string TableName { get; }
        /// <summary>
        /// Each tuple pairs a transaction log entry with the table row it refers to.
        /// </summary>
        public Dictionary<int, (DataSyncTransactionLog, ISynchronizable)> TransactionLogRows { get; } = new Dictionary<int, (DataSyncTransactionLog TransactionLog, ISynchronizable TableRow)>();
        public Dictionary<int, BinaryLazyUpload> BinaryOperations { get; } = new Dictionary<int, BinaryLazyUpload>();
        public List<BatchOperationEnvelope> BatchEnvelopes { get; } = new List<BatchOperationEnvelope>();

        public DataSyncBatchGroup(ISynchronizable referenceType, string tableName)
        {
            ReferenceTable = referenceType;
            TableName = tableName;
        }
    }
}
