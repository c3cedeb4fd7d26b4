/*
 * Error status of a response: an optional code and message, stack trace text and a list of
 * detailed errors.
 */
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    public class ResponseStatus
    {
        /// <summary>
        /// Each constructor creates an empty Errors list, so it is non-null unless it is reassigned
        /// later.
        /// </summary>
        public ResponseStatus()
        {
            this.Errors = new List<ResponseError>();
        }

        public ResponseStatus(string errorCode)
        {
            this.ErrorCode = errorCode;
            this.Errors = new List<ResponseError>();
        }

        public ResponseStatus(string errorCode, string message)
        {
            this.ErrorCode = errorCode;
            this.Message = message;
            this.Errors = new List<ResponseError>();
        }

        public string ErrorCode { get; set; }
        public List<ResponseError> Errors { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }
}
