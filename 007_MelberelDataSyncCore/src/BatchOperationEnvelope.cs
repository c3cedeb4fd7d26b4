/*
 * Holds one record to push: identifiers, operation, runtime type and its JSON payload. The push
 * executor deserializes Data as DataType, and Dependents starts as an empty list rather than null.
 */
using System;
using System.Collections.Generic;

namespace Melberel.DataSync.Core
{
    public class BatchOperationEnvelope
    {
        public int TransactionLogId { get; set; }
        public Guid Key { get; set; }
        public DataSyncOperation Operation { get; set; }
        public DateTime RecordDate { get; set; }
    
        public Type DataType { get; set; }
        public string Data { get; set; }
        public List<int> Dependents { get; set; } = new List<int>();
    }
}
