/*
 * Runs one pushed envelope, given records already pushed and keyed by type, or one pull with its
 * dependency values; either way it returns a BatchOperationResult.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Melberel.DataSync.Core.Server
{
    public interface IBatchOperationExecutor
    {
        Task<BatchOperationResult> ExecutePushAsync(BatchOperationEnvelope envelope, IDictionary<Type, ISynchronizable> dependencies);
        Task<BatchOperationResult> ExecutePullAsync(PullOperation operation, IEnumerable<object> dependencies);
    }
}
