/*
 * Scenario record: its ID, name and URL, an audience ID, a message ID and an emergency flag.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class ScenarioModel : IScenarioModel
    {
        public int AudienceID { get; set; }
        public bool IsEmergency { get; set; }
        public int MessageID { get; set; }
        public string Name { get; set; }
        public int ScenarioID { get; set; }
        public string Url { get; set; }
    }
}
