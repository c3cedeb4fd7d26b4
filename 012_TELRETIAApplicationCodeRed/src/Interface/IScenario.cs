/*
 * Defines a scenario, which ties an audience to a message with an emergency flag; the record
 * returned by a launch; and the contract that Scenario implements. In Scenario, a launch result
 * goes to ScenarioLaunch and other results go to Scenarios. ScheduleTime is nullable, so a launch
 * record can carry no schedule. LaunchCode is an int here, while Launch takes it as a string and
 * sends it as form text.
 */
using System.Collections.Generic;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IScenarioLaunchModel
    {
        int LaunchId { get; set; }
        int ScenarioId { get; set; }
        int LaunchCode { get; set; }
        System.DateTime? ScheduleTime { get; set; }
        bool AutoRecall { get; set; }
        List<Models.Link> Links { get; set; }
    }

    public interface IScenarioModel
    {
        int AudienceID { get; set; }
        bool IsEmergency { get; set; }
        int MessageID { get; set; }
        string Name { get; set; }
        int ScenarioID { get; set; }
        string Url { get; set; }
    }

    public interface IScenario<T> where T : class, IScenarioModel, new()
    {
        bool Create(string ScenarioName, int AudienceID, int MessageID, bool IsEmergency);
        bool Update(string ScenarioName, int ScenarioID, int AudienceID, int MessageID, bool IsEmergency);
        bool Get(int ScenarioID);
        bool Delete(int ScenarioID);
        bool Launch(int ScenarioID, string LaunchCode, bool AutoRecall = false);

        List<T> Scenarios { get; set; }
        IScenarioLaunchModel ScenarioLaunch { get; set; }
    }
}
