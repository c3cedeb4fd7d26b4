using Newtonsoft.Json;

namespace Prirotix.Mobile.Core.Dto
{
    /// <summary>
    /// Envelope of every Prirotix reply: whether the call succeeded and, if not, why.
    /// </summary>
    public class Response
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Copies the outcome into an envelope of another type, which carries no data.
        /// </summary>
        public TResponse CastTo<TResponse>() where TResponse : Response, new()
        {
            return new TResponse { Success = Success, Message = Message };
        }
    }

    /// <summary>
    /// Envelope of a reply that carries data.
    /// </summary>
    public class Response<T> : Response
    {
        [JsonProperty("data")]
        public T Data { get; set; }
    }
}
