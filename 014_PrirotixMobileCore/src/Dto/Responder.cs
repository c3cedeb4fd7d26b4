using Newtonsoft.Json;

namespace Prirotix.Mobile.Core.Dto
{
    /// <summary>
    /// Another responder on the incident; like Incident, coordinates and time stay text.
    /// </summary>
    public class Responder
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("callsign")]
        public string CallSign { get; set; }

        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        [JsonProperty("coordinate_timestamp")]
        public string CoordinateTimestamp { get; set; }
    }

    /// <summary>
    /// Reply to the "getOtherResponders" incident action.
    /// </summary>
    public class RespondersList
    {
        [JsonProperty("responders")]
        public Responder[] Responders { get; set; }
    }
}
