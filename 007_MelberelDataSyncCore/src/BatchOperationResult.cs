/*
 * Wraps the outcome of one push or pull operation. The factory methods copy the identifying fields
 * from the envelope or pull operation, and store the payload both as JSON text and as the live
 * object, along with the HTTP status. Skip sets no status, so StatusCode stays zero and Skipped
 * reports true.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace Melberel.DataSync.Core
{
    public class BatchOperationResult
    {
        public int TransactionLogId { get; set; }
        public Guid Key { get; set; }
        public DataSyncOperation Operation { get; set; }
        public DateTime RecordDate { get; set; }
    
        public Type DataType { get; set; }
        public string Data { get; set; }
    
        public HttpStatusCode StatusCode { get; set; }
        /// <summary>
        /// Kept only in memory, for readers such as PullOperation.GetDependency. JSON serialization
        /// leaves it out, so Data is the only wire form.
        /// </summary>
        [JsonIgnore]
        public object Object { get; private set; }

        /// <summary>
        /// True for the default zero status that Skip leaves; every real HTTP status is positive.
        /// </summary>
        public bool Skipped => (int)StatusCode <= 0;
        /// <summary>
        /// Only 200 and 201 count as success; any other status, such as 204, does not.
        /// </summary>
        public bool Succeded => (StatusCode == HttpStatusCode.OK || StatusCode == HttpStatusCode.Created);

        public static BatchOperationResult Create(BatchOperationEnvelope envelope, HttpStatusCode statusCode, object data)
        {
            return new BatchOperationResult
            {
                TransactionLogId = envelope.TransactionLogId,
                Key = envelope.Key,
                DataType = envelope.DataType,
                Operation = envelope.Operation,
                RecordDate = envelope.RecordDate,
                Data = JsonConvert.SerializeObject(data),
                Object = data,
                StatusCode = statusCode
            };
        }

        /// <summary>
        /// Pull results carry no transaction log id, key or record date, and Operation is fixed to
        /// Read.
        /// </summary>
        public static BatchOperationResult Create(PullOperation operation, HttpStatusCode statusCode, object data)
        {
            return new BatchOperationResult
            {
                DataType = operation.DataType,
                Operation = DataSyncOperation.Read,
                Data = JsonConvert.SerializeObject(data),
                Object = data,
                StatusCode = statusCode
            };
        }

        public static BatchOperationResult Skip(BatchOperationEnvelope envelope)
        {
            return new BatchOperationResult
            {
                TransactionLogId = envelope.TransactionLogId,
                Key = envelope.Key,
                DataType = envelope.DataType,
                Operation = envelope.Operation,
                RecordDate = envelope.RecordDate,
            };
        }
    }
}
