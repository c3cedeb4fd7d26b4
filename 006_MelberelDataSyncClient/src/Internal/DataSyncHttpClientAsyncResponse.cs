/*
 * Carries one HTTP call's outcome: success flag, result object, any exception and the raw response
 * text.
 */
using System;

namespace Melberel.DataSync.Client.Internal
{
    internal class DataSyncHttpClientAsyncResponse
    {
        public bool IsSuccess { get; set; }
        public object Data { get; set; }
        public Exception Exception { get; set; }
        public string Response { get; set; }
    }
}
