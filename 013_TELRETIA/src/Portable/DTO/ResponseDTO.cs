/*
 * A service response with a ResponseStatus and a record count, plus a generic subclass that adds a
 * result list and a single result. The base constructor creates the status and its error list, so
 * the error helpers can add to them directly.
 */
using System.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Portable.DTO
{
    public class ResponseDTO : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
        public int RecordCount { get; set; }

        public ResponseDTO()
        {
            this.ResponseStatus = new ResponseStatus();
            this.ResponseStatus.Errors = new List<ResponseError>();
        }
        /// <summary>
        /// Adds one error for each exception in the InnerException chain, outermost first. For
        /// example, an exception wrapping one inner exception gives two errors.
        /// </summary>
        public void populateResponseErrors(Exception ex)
        {
            this.ResponseStatus.Errors.Add(new ResponseError(){Message = ex.Message});
            
            while(ex.InnerException != null){
                this.ResponseStatus.Errors.Add( new ResponseError(){Message = ex.InnerException.Message});
                ex = ex.InnerException;
            }
        }

        /// <summary>
        /// The error code is the status's numeric value as text (NotFound gives "404"). The message
        /// is the given text or, when that is null, the enum name.
        /// </summary>
        public void PopulateResponseHttpErrors(HttpStatusCode httpResponseMessage, string message = null)
        { 
            this.ResponseStatus.Errors.Add(new ResponseError() { Message = message ?? httpResponseMessage.ToString(), ErrorCode = Convert.ToInt32(httpResponseMessage).ToString() });
        }

    }

     public class ResponseDTO<T> : ResponseDTO
    {
        public List<T> Results { get; set; }
        public T Result { get; set; }
        public ResponseDTO()
        {
            this.Results = new List<T>();
        }

        /// <summary>
        /// Copies results into a new list. count is stored as given and need not match the list's
        /// size.
        /// </summary>
        public ResponseDTO(IEnumerable<T> results, int count)
        {
            this.Results = results.ToList();
            this.RecordCount = count;
        }
        
    }
}
