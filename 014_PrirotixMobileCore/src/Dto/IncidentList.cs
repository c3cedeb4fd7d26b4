/*
 * Reply body of the incident "getAll" call: the Incident records under the "incidents" key.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Prirotix.Mobile.Core.Dto
{
    [ExcludeFromCodeCoverage]
    public class IncidentList
    {
        [JsonProperty("incidents")]
        public Incident[] Incidents { get; set; }
    }
}
