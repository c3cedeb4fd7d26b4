using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Interacts with Melberel.DataSync.Server
    /// </summary>
    public interface IDataSyncClient
    {
        /// <summary>
        /// Event to intercept & process any request made by DataSync Client
        /// </summary>
        event EventHandler<IDataSyncRequest> DataSyncFilter;

        /// <summary>
        /// Gets Client's configured base address
        /// </summary>
        string BaseAddress { get; }

        /// <summary>
        /// Gets Client's configured Authorization Header
        /// </summary>
        string AuthorizationHeader { get; }

        /// <summary>
        /// Gets Client's configured Custom Headers
        /// </summary>
        IReadOnlyDictionary<string, string> CustomHeaders { get; }

        /// <summary>
        /// Configure base address of all your DataSync Requests
        /// You will have to use relative urls for all sends
        /// </summary>
        /// <param name="baseUri"></param>
        void ConfigureBaseAddress(string baseUri);

        /// <summary>
        /// Configure Custom Headers of all requests
        /// </summary>
        /// <param name="customHeaders"></param>
        void ConfigureCustomHeaders(Dictionary<string, string> customHeaders);

        /// <summary>
        /// Makes an HTTP request to Server API
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="httpMethod"></param>
        /// <param name="relativeUrl"></param>
        /// <param name="dto"></param>
        /// <param name="bypassDataSyncFilter"></param>
        /// <returns></returns>
        Task<TResult> SendAsync<TResult>(HttpMethod httpMethod, string relativeUrl, object dto = null, bool bypassDataSyncFilter = false, bool compress = false);

        /// <summary>
        /// Defines the Response type of request without a TResult
        /// </summary>
        /// <param name="httpMethod"></param>
        /// <param name="relativeUrl"></param>
        /// <param name="resultType"></param>
        /// <param name="dto"></param>
        /// <param name="userToken"></param>
        /// <param name="bypassDataSyncFilter"></param>
        /// <returns></returns>
        Task<object> SendAsync(HttpMethod httpMethod, string relativeUrl, Type resultType, object dto = null, CancellationToken userToken = default(CancellationToken), bool bypassDataSyncFilter = false, bool compress = false);

        /// <summary>
        /// Downloads a file and reports (received, total) progress to the callback.
        /// </summary>
        Task<StreamContent> DownloadFileAsync(string relativeUrl, Type resultType, Action<long, long> progressCallback = null, CancellationToken userToken = default);

        /// <summary>
        /// Invokes DataSyncFilter
        /// </summary>
        /// <param name="dataSyncTable"></param>
        void InvokeDataSyncFilter(Type dataSyncTable);
    }
}
