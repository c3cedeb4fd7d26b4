/*
 * Heartbeat reply model: arrays of incidents, responders and users, filled from JSON. Incident is
 * shared with IncidentList. Every Incident field, including coordinates, flags and the timestamp,
 * is kept as a raw string, so callers parse what they need.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Prirotix.Mobile.Core.Dto
{
    /// <summary>
    /// ExcludeFromCodeCoverage only keeps this type out of coverage reports; it changes no
    /// behaviour.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Heartbeat
    {
        [JsonProperty("incidents")]
        public Incident[] Incidents { get; set; }

        [JsonProperty("responders")]
        public Responder[] Responders { get; set; }

        /// <summary>
        /// The JSON key is singular "user", but it is bound to an array, so the server must send a
        /// list under that key.
        /// </summary>
        [JsonProperty("user")]
        public User[] Users { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class Incident
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("uid")]
        public string Uid { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// Flags such as Active, FromCad and DisableAutoArchive stay as strings; no boolean
        /// conversion happens here.
        /// </summary>
        [JsonProperty("active")]
        public string Active { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("time_zone")]
        public string TimeZone { get; set; }

        [JsonProperty("map_icon")]
        public string MapIcon { get; set; }

        [JsonProperty("datetime")]
        public string DateTime { get; set; }

        [JsonProperty("from_cad")]
        public string FromCad { get; set; }

        [JsonProperty("from_preplan")]
        public string FromPreplan { get; set; }

        [JsonProperty("disable_auto_archive")]
        public string DisableAutoArchive { get; set; }

        /// <summary>
        /// The property keeps the spelling Latitiude; JSON binding goes through the attribute, so
        /// renaming the property would not change the wire format.
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitiude { get; set; }

        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        /// <summary>
        /// Unlike the other keys, this one is camelCase, so it must match the server exactly.
        /// </summary>
        [JsonProperty("incidentStatus")]
        public string IncidentStatus { get; set; }
    }
}
