using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melberel.DataSync.Client.Internal;
using Newtonsoft.Json;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Sends DataSyncManager's requests to the sync server as JSON. Relative urls are appended to
    /// BaseAddress; a GET carries its dto as a query string, other verbs as the body (gzipped when
    /// compress is set). Unless bypassed, DataSyncFilter is raised first for the request's table, so
    /// its handlers can set the address and headers for that table.
    /// </summary>
    public class DataSyncHttpClient : IDataSyncClient
    {
        private readonly HttpClient _httpClient = new HttpClient(new HttpClientHandler
        {
            AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
        });
        private readonly IDataSyncManager _dataSyncManager;
        private Dictionary<string, string> _customHeaders = new Dictionary<string, string>();

        public DataSyncHttpClient(string baseUri, IDataSyncManager dataSyncManager)
        {
            _dataSyncManager = dataSyncManager;
            ConfigureBaseAddress(baseUri);
        }

        public event EventHandler<IDataSyncRequest> DataSyncFilter;

        /// <summary>
        /// Always ends with a slash, since relative urls are appended to it.
        /// </summary>
        public string BaseAddress { get; private set; }

        public string AuthorizationHeader => _customHeaders.TryGetValue("Authorization", out var value) ? value : null;

        public IReadOnlyDictionary<string, string> CustomHeaders => _customHeaders;

        public void ConfigureBaseAddress(string baseUri)
        {
            BaseAddress = baseUri == null || baseUri.EndsWith("/") ? baseUri : baseUri + "/";
        }

        /// <summary>
        /// Replaces the headers sent with every request.
        /// </summary>
        public void ConfigureCustomHeaders(Dictionary<string, string> customHeaders)
        {
            _customHeaders = new Dictionary<string, string>(customHeaders ?? new Dictionary<string, string>());
        }

        public void InvokeDataSyncFilter(Type dataSyncTable)
        {
            DataSyncFilter?.Invoke(this, new DataSyncRequest(this, dataSyncTable));
        }

        public async Task<TResult> SendAsync<TResult>(HttpMethod httpMethod, string relativeUrl, object dto = null,
            bool bypassDataSyncFilter = false, bool compress = false)
        {
            // A list result is filtered and its errors read as rows of its item type.
            var resultType = typeof(TResult);
            var table = resultType.IsGenericType && resultType.GetGenericTypeDefinition() == typeof(List<>)
                ? resultType.GetGenericArguments()[0]
                : resultType;
            return (TResult)await SendAsync(httpMethod, relativeUrl, resultType, table, dto, CancellationToken.None,
                bypassDataSyncFilter, compress);
        }

        public Task<object> SendAsync(HttpMethod httpMethod, string relativeUrl, Type resultType, object dto = null,
            CancellationToken userToken = default(CancellationToken), bool bypassDataSyncFilter = false, bool compress = false)
        {
            return SendAsync(httpMethod, relativeUrl, resultType, resultType, dto, userToken, bypassDataSyncFilter, compress);
        }

        /// <summary>
        /// Reads the whole file, reporting (received, total) after each chunk; total is -1 when the
        /// server sends no length.
        /// </summary>
        public async Task<StreamContent> DownloadFileAsync(string relativeUrl, Type resultType,
            Action<long, long> progressCallback = null, CancellationToken userToken = default)
        {
            InvokeDataSyncFilter(resultType);
            using (var request = CreateRequest(HttpMethod.Get, relativeUrl, null, false))
            using (var response = await SendRequestAsync(request, HttpCompletionOption.ResponseHeadersRead, userToken))
            {
                if (!response.IsSuccessStatusCode)
                {
                    DataSyncExceptionHelper.ThrowIfDataSyncError(_dataSyncManager, response.StatusCode,
                        await response.Content.ReadAsStreamAsync(), resultType);
                    response.EnsureSuccessStatusCode();
                }

                var total = response.Content.Headers.ContentLength ?? -1;
                var data = new MemoryStream();
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    var buffer = new byte[81920];
                    int read;
                    while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, userToken)) > 0)
                    {
                        data.Write(buffer, 0, read);
                        progressCallback?.Invoke(data.Length, total);
                    }
                }

                data.Position = 0;
                return new StreamContent(data);
            }
        }

        /// <summary>
        /// Error statuses become DataSyncExceptions through DataSyncExceptionHelper; one it does not
        /// map fails as HttpRequestException. An empty reply gives null, and a plain text reply is
        /// returned as it is when a string is asked for.
        /// </summary>
        private async Task<object> SendAsync(HttpMethod httpMethod, string relativeUrl, Type resultType, Type table,
            object dto, CancellationToken userToken, bool bypassDataSyncFilter, bool compress)
        {
            if (!bypassDataSyncFilter)
                InvokeDataSyncFilter(table);

            using (var request = CreateRequest(httpMethod, relativeUrl, dto, compress))
            using (var response = await SendRequestAsync(request, HttpCompletionOption.ResponseContentRead, userToken))
            {
                var body = await response.Content.ReadAsStringAsync();
                DataSyncExceptionHelper.ThrowIfDataSyncError(_dataSyncManager, response.StatusCode, body, table);
                response.EnsureSuccessStatusCode();

                if (string.IsNullOrWhiteSpace(body))
                    return null;

                if (resultType == typeof(string) && !body.TrimStart().StartsWith("\""))
                    return body;

                return JsonConvert.DeserializeObject(body, resultType);
            }
        }

        /// <summary>
        /// A server that can't be reached is reported as ServerDown.
        /// </summary>
        private async Task<HttpResponseMessage> SendRequestAsync(HttpRequestMessage request,
            HttpCompletionOption completionOption, CancellationToken userToken)
        {
            try
            {
                return await _httpClient.SendAsync(request, completionOption, userToken);
            }
            catch (HttpRequestException ex)
            {
                throw DataSyncException.Create(ex.Message, ex, DataSyncExceptionType.ServerDown);
            }
        }

        private HttpRequestMessage CreateRequest(HttpMethod httpMethod, string relativeUrl, object dto, bool compress)
        {
            var url = relativeUrl.Contains("://") ? relativeUrl : BaseAddress + relativeUrl.TrimStart('/');
            if (dto != null && httpMethod == HttpMethod.Get)
                url += (url.Contains("?") ? "&" : "?") + ToQueryString(dto);

            var request = new HttpRequestMessage(httpMethod, url);
            foreach (var header in _customHeaders)
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);

            if (dto != null && httpMethod != HttpMethod.Get)
                request.Content = CreateContent(JsonConvert.SerializeObject(dto), compress);

            return request;
        }

        private static string ToQueryString(object dto)
        {
            return string.Join("&", dto.GetType().GetProperties()
                .Select(p => (p.Name, Value: p.GetValue(dto)))
                .Where(p => p.Value != null)
                .Select(p => $"{p.Name}={Uri.EscapeDataString(p.Value.ToString())}"));
        }

        private static HttpContent CreateContent(string json, bool compress)
        {
            if (!compress)
                return new StringContent(json, Encoding.UTF8, "application/json");

            var compressed = new MemoryStream();
            using (var gzip = new GZipStream(compressed, CompressionMode.Compress, true))
            {
                var bytes = Encoding.UTF8.GetBytes(json);
                gzip.Write(bytes, 0, bytes.Length);
            }

            var content = new ByteArrayContent(compressed.ToArray());
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
            content.Headers.ContentEncoding.Add("gzip");
            return content;
        }
    }
}
