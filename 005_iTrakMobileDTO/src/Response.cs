using System.Collections.Generic;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// Envelope of every iTrak service reply: the records asked for and the status of the call.
    /// </summary>
    public class Response<T>
    {
        public List<T> Results { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
