/*
 * Sends JSON and form requests over one shared HttpClient and turns responses into typed results.
 * The public Get, Post, Put and Upload methods build a body (JSON from a DTO, URL-encoded form
 * data, or multipart) and pass it to a core Send or SendAsync. That core method builds the request
 * through CreateRequest, sends it, runs ResponseFilter, then picks a result by TResponse: the raw
 * HttpResponseMessage, a Stream, or a JSON-deserialized object. On the Stream and JSON paths a
 * non-success status throws HttpServiceException. Gzip bodies are unpacked by this class, not by
 * the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Common.Mobile.Core.Services
{
    public class HttpService : IHttpService
    {
        /// <summary>
        /// Created once per service and reused by every call; Setup adds a default gzip
        /// Accept-Encoding to it.
        /// </summary>
        private readonly HttpClient _client;
        /// <summary>
        /// Runs on each request in CreateRequest after the body is attached but before
        /// Accept-Encoding is reset, so a filter can change content or headers but cannot drop
        /// gzip.
        /// </summary>
        public Action<HttpRequestMessage> RequestFilter { get; set; }
        /// <summary>
        /// Runs on every response from the core Send methods before any status check, including
        /// failures and raw HttpResponseMessage results.
        /// </summary>
        public Action<HttpResponseMessage> ResponseFilter { get; set; }

        /// <summary>
        /// Automatic decompression is off, so gzip responses reach this class still compressed and
        /// are unpacked by the Content-Encoding checks below.
        /// </summary>
        public HttpService() : this(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None }) { }

        public string BaseUri { get; set; } = string.Empty;

        public HttpService(HttpMessageHandler handler)
        {
            _client = new HttpClient(handler);
            
            Setup();
        }

        /// <summary>
        /// Blocks the calling thread on .Result inside Send until the whole response has been read.
        /// </summary>
        public TResponse Get<TResponse>(string url) where TResponse : class
        {
            return Send<TResponse>(HttpMethod.Get, url);
        }

        public async Task<TResponse> GetAsync<TResponse>(string url) where TResponse : class
        {
            return await GetAsync<TResponse>(url, CancellationToken.None);
        }

        /// <summary>
        /// Only the GET path accepts a cancellation token; the Post, Put and Upload methods send
        /// with the default token.
        /// </summary>
        public async Task<TResponse> GetAsync<TResponse>(string url, CancellationToken cancellationToken) where TResponse : class
        {
            return await SendAsync<TResponse>(HttpMethod.Get, url, cancellationToken: cancellationToken);
        }

        public TResponse Post<TResponse>(string url, object requestDto) where TResponse : class
        {
            return Send<TResponse>(HttpMethod.Post, url, requestDto);
        }

        /// <summary>
        /// Passing a dictionary selects the Send overload that URL-encodes the pairs as form
        /// content instead of serializing JSON.
        /// </summary>
        public TResponse Post<TResponse>(string url, IDictionary<string, string> formData) where TResponse : class
        {
            return Send<TResponse>(HttpMethod.Post, url, formData);
        }

        public async Task<TResponse> PostAsync<TResponse>(string url, object requestDto) where TResponse : class
        {
            return await SendAsync<TResponse>(HttpMethod.Post, url, requestDto);
        }

        public async Task<TResponse> PostAsync<TResponse>(string url, IDictionary<string, string> formData) where TResponse : class
        {
            return await SendAsync<TResponse>(HttpMethod.Post, url, formData);
        }

        public TResponse Put<TResponse>(string url, object requestDto) where TResponse : class
        {
            return Send<TResponse>(HttpMethod.Put, url, requestDto);
        }

        public async Task<TResponse> PutAsync<TResponse>(string url, object requestDto) where TResponse : class
        {
            return await SendAsync<TResponse>(HttpMethod.Put, url, requestDto);
        }

        public async Task<byte[]> DownloadBytesAync(string url)
        {
            return await DownloadBytes(url);
        }

        /// <summary>
        /// Sends a multipart POST with the stream as a file part and, when a DTO is given, that DTO
        /// as a JSON text part named dto.
        /// </summary>
        public async Task UploadAsync(string url, Stream binary, object requestDto = null)
        {
            var multipartFormContent = new MultipartFormDataContent();
            var fileStreamContent = new StreamContent(binary);
            // The part name "binary" and file name "telretia.db3" are what the receiving endpoint
            // reads; changing them changes the wire contract.
            multipartFormContent.Add(fileStreamContent, name: "binary", fileName: "telretia.db3");
            if (requestDto != null)
            {
                // StringContent without an encoding or media type is sent as UTF-8 text/plain, not
                // application/json.
                var objectStringContent = new StringContent(JsonConvert.SerializeObject(requestDto));
                
                multipartFormContent.Add(objectStringContent, name: "dto");
            }

            // The argument's static type is MultipartFormDataContent, so overload resolution picks
            // the HttpContent overload and the body is sent as built; asking for
            // HttpResponseMessage skips the core status check.
            var result = await SendAsync<HttpResponseMessage>(HttpMethod.Post, url, multipartFormContent);

            // Failure here throws HttpRequestException rather than HttpServiceException, since the
            // raw path never calls HandleException.
            result.EnsureSuccessStatusCode();
        }

        private void Setup()
        {
            _client.DefaultRequestHeaders.AcceptEncoding.ParseAdd("gzip");
        }

        /// <summary>
        /// Always throws, so callers fall out of the success path without a return; the message is
        /// the body read synchronously, or null when there is no content.
        /// </summary>
        private void HandleException(HttpResponseMessage response)
        {
            throw new HttpServiceException(response.Content?.ReadAsStringAsync().Result)
            {
                StatusCode = response.StatusCode
            };
        }

        /// <summary>
        /// A null DTO sends no body, as GET does; otherwise it is serialized with JsonConvert
        /// defaults as UTF-8 application/json.
        /// </summary>
        private async Task<TResponse> SendAsync<TResponse>(HttpMethod httpMethod, string url, object requestDto = null, CancellationToken cancellationToken = default) where TResponse : class
        {
            HttpContent content = null;

            if (requestDto != null)
            {
                var json = JsonConvert.SerializeObject(requestDto);
                content = new StringContent(json, Encoding.UTF8, "application/json");
            }

            return await SendAsync<TResponse>(httpMethod, url, content, cancellationToken);
        }

        private async Task<TResponse> SendAsync<TResponse>(HttpMethod httpMethod, string url, IDictionary<string, string> formData, CancellationToken cancellationToken = default) where TResponse : class
        {
            return await SendAsync<TResponse>(httpMethod, url, new FormUrlEncodedContent(formData), cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Core path shared by every async verb: build, send, filter, then branch on TResponse,
        /// where the order of the branches decides whether a status check happens.
        /// </summary>
        private async Task<TResponse> SendAsync<TResponse>(HttpMethod httpMethod, string url, HttpContent content, CancellationToken cancellationToken = default) where TResponse : class
        {
            var request = CreateRequest(httpMethod, url, content);

            var response = await _client.SendAsync(request, cancellationToken);

            ResponseFilter?.Invoke(response);

            // A raw response returns before the status check, so callers must inspect it
            // themselves; a gzip body is swapped for a decompressed ByteArrayContent that carries
            // none of the original content headers.
            if (typeof(TResponse) == typeof(HttpResponseMessage))
            {
                if (response.Content?.Headers?.ContentEncoding?.Contains("gzip") == true)
                {
                    response.Content = Unzip(await response.Content.ReadAsStreamAsync());
                }

                return response as TResponse;
            }

            if (!response.IsSuccessStatusCode)
            {
                HandleException(response);
            }

            // A stream result is returned before the JSON branches; a gzip body is wrapped so the
            // caller reads it decompressed.
            if (typeof(TResponse) == typeof(Stream))
            {
                var body = await response.Content.ReadAsStreamAsync();
                return (response.Content.Headers.ContentEncoding?.Contains("gzip") == true ? new GZipStream(body, CompressionMode.Decompress) : body) as TResponse;
            }

            if (response.Content.Headers.ContentEncoding?.Contains("gzip") == true)
            {
                return Unzip<TResponse>(await response.Content.ReadAsStreamAsync());
            }

            using (var stream = new StreamReader(await response.Content.ReadAsStreamAsync()))
            {
                using (var json = new JsonTextReader(stream))
                {
                    return new JsonSerializer().Deserialize<TResponse>(json);
                }
            }
        }

        private TResponse Send<TResponse>(HttpMethod httpMethod, string url, object requestDto = null) where TResponse : class
        {
            HttpContent content = null;

            if (requestDto != null)
            {
                var json = JsonConvert.SerializeObject(requestDto);
                content = new StringContent(json, Encoding.UTF8, "application/json");
            }

            return Send<TResponse>(httpMethod, url, content);
        }

        private TResponse Send<TResponse>(HttpMethod httpMethod, string url, IDictionary<string, string> formData) where TResponse : class
        {
            return Send<TResponse>(httpMethod, url, new FormUrlEncodedContent(formData));
        }

        /// <summary>
        /// Mirrors the async core step for step but blocks on .Result, so transport errors arrive
        /// wrapped in AggregateException while HandleException's HttpServiceException is thrown
        /// directly.
        /// </summary>
        private TResponse Send<TResponse>(HttpMethod httpMethod, string url, HttpContent content) where TResponse : class
        {
            var request = CreateRequest(httpMethod, url, content);

            var response = _client.SendAsync(request).Result;

            ResponseFilter?.Invoke(response);

            if (typeof(TResponse) == typeof(HttpResponseMessage))
            {
                if (response.Content?.Headers?.ContentEncoding?.Contains("gzip") == true)
                {
                    response.Content = Unzip(response.Content.ReadAsStreamAsync().Result);
                }

                return response as TResponse;
            }

            if (!response.IsSuccessStatusCode)
            {
                HandleException(response);
            }

            if (typeof(TResponse) == typeof(Stream))
            {
                var body = response.Content.ReadAsStreamAsync().Result;
                return (response.Content.Headers.ContentEncoding?.Contains("gzip") == true ? new GZipStream(body, CompressionMode.Decompress) : body) as TResponse;
            }

            if (response.Content.Headers.ContentEncoding?.Contains("gzip") == true)
            {
                return Unzip<TResponse>(response.Content.ReadAsStreamAsync().Result);
            }

            using (var stream = new StreamReader(response.Content.ReadAsStreamAsync().Result))
            {
                using (var json = new JsonTextReader(stream))
                {
                    return new JsonSerializer().Deserialize<TResponse>(json);
                }
            }
        }

        /// <summary>
        /// The URL goes in unchanged and this class never sets the client's BaseAddress, so callers
        /// must pass an absolute URL.
        /// </summary>
        private HttpRequestMessage CreateRequest(HttpMethod httpMethod, string url, HttpContent content)
        {
            var request = new HttpRequestMessage(httpMethod, url);

            if (content != null)
            {
                request.Content = content;
            }

            RequestFilter?.Invoke(request);

            // Cleared and re-added after the filter so every request asks for gzip whatever the
            // filter set.
            request.Headers.AcceptEncoding.Clear();
            request.Headers.AcceptEncoding.ParseAdd("gzip");
            return request;
        }

        /// <summary>
        /// Reads the whole decompressed body into memory in chunks of up to 1024 bytes and stops
        /// when Read returns 0; a 2,500-byte body typically takes reads of 1024, 1024 and 452
        /// bytes.
        /// </summary>
        private ByteArrayContent Unzip(Stream stream)
        {
            using (var outgoing = new MemoryStream())
            {
                using (var zipStream = new GZipStream(stream, CompressionMode.Decompress))
                {
                    var buffer = new byte[1024];

                    int nRead;
                    while ((nRead = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outgoing.Write(buffer, 0, nRead);
                    }

                    return new ByteArrayContent(outgoing.ToArray());
                }
            }

        }

        /// <summary>
        /// Deserializes while decompressing, so the body is never held whole in memory; disposing
        /// the GZipStream also closes the response stream.
        /// </summary>
        private TResponse Unzip<TResponse>(Stream stream)
        {
            using (var zipStream = new GZipStream(stream, CompressionMode.Decompress))
            {
                using (var reader = new StreamReader(zipStream))
                {
                    using (var json = new JsonTextReader(reader))
                    {
                        return new JsonSerializer().Deserialize<TResponse>(json);
                    }
                }
            }
        }

        /// <summary>
        /// Bypasses CreateRequest, so RequestFilter and ResponseFilter are not applied; a gzip body
        /// is unpacked here.
        /// </summary>
        private async Task<byte[]> DownloadBytes(string url)
        {
            using (var response = await _client.GetAsync(url))
            {
                // Throws HttpRequestException on a non-success status; the response is disposed
                // only after the bytes have been fully read.
                response.EnsureSuccessStatusCode();

                if (response.Content.Headers.ContentEncoding?.Contains("gzip") == true)
                {
                    return await Unzip(await response.Content.ReadAsStreamAsync()).ReadAsByteArrayAsync();
                }

                return await response.Content.ReadAsByteArrayAsync();
            }
        }
    }
}
