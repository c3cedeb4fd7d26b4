/*
 * Base error payload with message and exception details; it is returned as result data and
 * subclassed for each kind of failure.
 */
using Newtonsoft.Json;

namespace Melberel.DataSync.Core
{
    public class DataSyncError
    {
        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionType { get; set; }
        public string StackTrace { get; set; }
    }
}
