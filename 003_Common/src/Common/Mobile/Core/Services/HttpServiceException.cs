/*
 * Exception thrown by HttpService for non-success responses, carrying the HTTP status code and the
 * response body text as its message.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.Serialization;
using static System.String;

namespace Common.Mobile.Core.Services
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class HttpServiceException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }

        public HttpServiceException()
        {
        }

        public HttpServiceException(string message)
            : base(message)
        {
        }

        protected HttpServiceException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // Reads back the status that GetObjectData writes as an int; a payload without a
            // StatusCode entry makes GetInt32 throw.
            StatusCode = (HttpStatusCode)serializationInfo.GetInt32("StatusCode");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("StatusCode", (int)StatusCode);
            base.GetObjectData(info, context);
        }
    }
}
