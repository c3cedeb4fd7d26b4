/*
 * Launch record of a scenario: launch and scenario IDs, a launch code, a schedule time that is
 * null when unset, an auto-recall flag and Link records.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class ScenarioLaunchModel : IScenarioLaunchModel
    {
        public int LaunchId { get; set; }
        public int ScenarioId { get; set; }
        public int LaunchCode { get; set; }
        public System.DateTime? ScheduleTime { get; set; }
        public bool AutoRecall { get; set; }
        public System.Collections.Generic.List<Link> Links { get; set; }
    }
}
