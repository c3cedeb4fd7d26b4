/*
 * HTTP client contract working against a settable BaseUri. GET, POST and PUT come in sync and
 * async forms and return a reference-type response, and POST takes either a DTO or form fields.
 * Byte download and stream upload with an optional DTO complete the contract.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Common.Mobile.Core.Services {
	public interface IHttpService {
		/// <summary>
		/// Optional hooks that receive the request and response messages.
		/// </summary>
		Action<HttpRequestMessage> RequestFilter { get; set; }
		Action<HttpResponseMessage> ResponseFilter { get; set; }
		string BaseUri { get; set; }

		TResponse Get<TResponse>(string url) where TResponse : class;
		Task<TResponse> GetAsync<TResponse>(string url) where TResponse : class;
		Task<TResponse> GetAsync<TResponse>(string url, System.Threading.CancellationToken cancellationToken) where TResponse : class;

		TResponse Post<TResponse>(string url, object requestDto) where TResponse : class;
		TResponse Post<TResponse>(string url, IDictionary<string, string> formData) where TResponse : class;
		Task<TResponse> PostAsync<TResponse>(string url, object requestDto) where TResponse : class;
		Task<TResponse> PostAsync<TResponse>(string url, IDictionary<string, string> formData) where TResponse : class;

		TResponse Put<TResponse>(string url, object requestDto) where TResponse : class;
		Task<TResponse> PutAsync<TResponse>(string url, object requestDto) where TResponse : class;

		Task<byte[]> DownloadBytesAync(string url);

		Task UploadAsync(string url, Stream binary, object requestDto = null);
	}
}
