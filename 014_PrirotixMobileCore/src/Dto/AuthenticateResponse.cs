/*
 * Data model for the login reply: Newtonsoft.Json fills it from the server's snake_case keys.
 * sqlite-net can store it as a table keyed by Id, although UserData keeps the values in
 * PrirotixUserSettings instead.
 */
using Newtonsoft.Json;
using SQLite;

namespace Prirotix.Mobile.Core.Dto
{
    /// <summary>
    /// Login result. Its credentials are copied into PrirotixUserSettings and then used to sign
    /// every later request.
    /// </summary>
    public class AuthenticateResponse
    {
        /// <summary>
        /// PrimaryKey makes Id the row key if this type is stored as its own SQLite table.
        /// </summary>
        [JsonProperty("id")]
        [PrimaryKey]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("incident_id")]
        public int? IncidentId { get; set; }

        /// <summary>
        /// Nullable; when mapped into settings a missing task becomes an empty string, because a
        /// null int?'s ToString returns "".
        /// </summary>
        [JsonProperty("task_id")]
        public int? TaskId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("access_key_id")]
        public string AccessKeyId { get; set; }

        /// <summary>
        /// Secret is the HMAC-SHA256 key DataClient uses to sign every request that is not a login.
        /// </summary>
        [JsonProperty("secret")]
        public string Secret { get; set; }

        [JsonProperty("security_token")]
        public string SecurityToken { get; set; }

        [JsonProperty("sid")]
        public string Sid { get; set; }

        [JsonProperty("callsign")]
        public string CallSign { get; set; }
    }
}
