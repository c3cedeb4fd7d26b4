/*
 * Base for CodeRed operations: it keeps a caller-owned HttpClient, the latest HTTP response, and
 * that response's status, reason phrase and any exception, and it disposes the response once.
 */
using System;
using System.Net;
using System.Net.Http;

namespace TELRETIA.Application.CodeRed
{
    public class CodeRedBase : IDisposable
    {
        public string ReasonPhrase { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public Exception Exception { get; set; }
        protected readonly HttpClient Client;
        protected HttpResponseMessage Response { get; set; }

        /// <summary>
        /// Set by the first Dispose so that later calls do nothing.
        /// </summary>
        private bool disposedValue = false;

        public CodeRedBase(HttpClient httpClient)
        {
            Client = httpClient;
            // Starts as an empty message rather than null, so derived code can read it before any
            // request is made.
            Response = new HttpResponseMessage();
            ReasonPhrase = "";
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Disposes only the last response; the HttpClient handed to the constructor
                    // belongs to the caller and stays usable afterwards.
                    Response?.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
