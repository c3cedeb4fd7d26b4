// Stand-in for the ServiceStack.Client package, which is not served: only the exception that 010's
// catch filters read, written from those calls.
using System;

namespace ServiceStack
{
    public class WebServiceException : Exception
    {
        public WebServiceException()
        {
        }

        public WebServiceException(string message) : base(message)
        {
        }

        public WebServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public int StatusCode { get; set; }
    }
}
