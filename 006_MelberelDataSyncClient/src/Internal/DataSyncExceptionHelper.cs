/*
 * Turns an HTTP status code and response body into a DataSyncException. HandleDataSyncError picks
 * the outcome by status. For 500, 409, 400 and 412 it parses the body as a matching DataSyncError
 * type, 401 and 403 become Unauthorized, 404 and the server-down statuses get fixed messages, and
 * any other status gives null. ThrowIfDataSyncError throws whatever non-null result it gets, and
 * the Stream overloads read the whole body into a string first.
 */
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace Melberel.DataSync.Client.Internal
{
    internal static class DataSyncExceptionHelper
    {
        internal static void ThrowIfDataSyncError(IDataSyncManager dataSyncManager, HttpStatusCode statusCode, string data, Type resultType)
        {
            var dataSyncException = HandleDataSyncError(dataSyncManager, statusCode, data, resultType);

            if (dataSyncException != null)
                throw dataSyncException;
        }

        /// <summary>
        /// The stream is read to the end and disposed, even if an exception is thrown.
        /// </summary>
        internal static void ThrowIfDataSyncError(IDataSyncManager dataSyncManager, HttpStatusCode statusCode, Stream stream, Type resultType)
        {
            using (stream)
            using (var responseReader = new StreamReader(stream))
            {
                ThrowIfDataSyncError(dataSyncManager, statusCode, responseReader.ReadToEnd(), resultType);
            }
        }

        /// <summary>
        /// A null result means no error was recognized, e.g. 200 or 302 fall through to the default
        /// branch.
        /// </summary>
        internal static DataSyncException HandleDataSyncError(IDataSyncManager dataSyncManager, HttpStatusCode statusCode, string data, Type resultType)
        {
            switch (statusCode)
            {
                case HttpStatusCode.InternalServerError: /*500*/
                    return DeserializeStreamToCreateException<DataSyncError>(dataSyncManager, data, resultType);
                case HttpStatusCode.Conflict: /*409*/
                    return DeserializeStreamToCreateException<DataSyncConcurrencyError>(dataSyncManager, data, resultType);
                case HttpStatusCode.BadRequest: /*400*/
                    return DeserializeStreamToCreateException<DataSyncValidationError>(dataSyncManager, data, resultType);
                case HttpStatusCode.PreconditionFailed: /*412*/
                    return DeserializeStreamToCreateException<DataSyncReferenceError>(dataSyncManager, data, resultType);
                case HttpStatusCode.NotFound: /*404*/
                    return DataSyncException.Create("Not Found", DataSyncExceptionType.NotFound);
                // Both statuses ignore resultType and use the parsed error's Message when the body
                // yields one.
                case HttpStatusCode.Unauthorized: /*401*/
                case HttpStatusCode.Forbidden: /*403*/
                    return DeserializeStreamToCreateException<DataSyncError>(dataSyncManager, data, null, true);
                // 408 is grouped with the gateway and server statuses, so a request timeout is
                // also reported as ServerDown.
                case HttpStatusCode.NotImplemented: /*501*/
                case HttpStatusCode.BadGateway: /*502*/
                case HttpStatusCode.RequestTimeout: /*408*/
                case HttpStatusCode.ServiceUnavailable: /*503*/
                case HttpStatusCode.GatewayTimeout: /*504*/
                case HttpStatusCode.HttpVersionNotSupported: /*505*/
                    return DataSyncException.Create("Server Unavailable", DataSyncExceptionType.ServerDown);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same ownership rule as the stream overload of ThrowIfDataSyncError: the stream is
        /// consumed and disposed.
        /// </summary>
        internal static DataSyncException HandleDataSyncError(IDataSyncManager dataSyncManager, HttpStatusCode statusCode, Stream stream, Type resultType)
        {
            using (stream)
            using (var responseReader = new StreamReader(stream))
            {
                return HandleDataSyncError(dataSyncManager, statusCode, responseReader.ReadToEnd(), resultType);
            }
        }

        /// <summary>
        /// T selects which DataSyncError subtype the body is parsed as.
        /// </summary>
        private static DataSyncException DeserializeStreamToCreateException<T>(IDataSyncManager dataSyncManager, string data, Type resultType = null, bool isUnauthorized = false) where T : DataSyncError
        {
            // A malformed body is treated as having no error model.
            // An empty body gives a null error.
            T error;
            try
            {
                error = JsonConvert.DeserializeObject<T>(data);
            }
            catch (JsonException)
            {
                error = null;
            }

            // Checked before the null test, so an unparsable 401 or 403 body still yields
            // Unauthorized with the default message instead of Unexpected.
            if (isUnauthorized)
                return DataSyncException.Create(error?.Message ?? "Unauthorized", DataSyncExceptionType.Unauthorized);

            if (error == null)
                return DataSyncException.Create("Unexpected Error", DataSyncExceptionType.Unexpected);

            // Reached only with a parsed error for 500, 409, 400 or 412; only on this path are the
            // manager and resultType passed on.
            return DataSyncException.Create(dataSyncManager, resultType, error);
        }
    }
}
