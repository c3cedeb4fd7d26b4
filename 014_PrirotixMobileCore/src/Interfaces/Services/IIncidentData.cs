using Prirotix.Mobile.Core.Dto;
using System.Threading.Tasks;

namespace Prirotix.Mobile.Core.Interfaces.Services
{
    /// <summary>
    /// The incident endpoints, the heartbeat and the user's status and current incident.
    /// </summary>
    public interface IIncidentData
    {
        Task<Response<IncidentList>> GetAllIncidents();
        Task<Response<Heartbeat>> SendHeartbeat(string networkConnection, string incidentId, string trackingStatus, string batteryLevel, string applicationState);
        Task<Response<object>> StatusUpdate(string incidentId, string status);
        Task<Response<object>> CurrentIncidentUpdate(string incidentId);
        Task<Response<RespondersList>> GetAllOthersRespondersbyIncident(string incidentId);
    }
}
