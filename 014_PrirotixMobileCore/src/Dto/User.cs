using Newtonsoft.Json;

namespace Prirotix.Mobile.Core.Dto
{
    /// <summary>
    /// The logged-in user as the heartbeat reports it; copied onto the local settings row.
    /// </summary>
    public class User
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("callsign")]
        public string CallSign { get; set; }

        [JsonProperty("incident_id")]
        public int? IncidentId { get; set; }

        [JsonProperty("task_id")]
        public int? TaskId { get; set; }

        [JsonProperty("coordinate_timestamp")]
        public string CoordinateTimestamp { get; set; }
    }
}
