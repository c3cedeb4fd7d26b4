/*
 * Link record of four settable text fields; ScenarioLaunchModel keeps a list of these.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class Link : ILink
    {
        public string rel { get; set; }
        public string href { get; set; }
        public string description { get; set; }
        public string type { get; set; }
    }
}
