/*
 * Wraps the incident, heartbeat and user-status calls. Each method builds form parameters with an
 * "action" key and posts them through IDataClient.PostAsync to the "incident", "heartbeat" or
 * "user" endpoint. HTTP failures come back as unsuccessful responses. Any other exception is
 * logged wrapped in a context message and then rethrown unchanged.
 */
using Prirotix.Mobile.Core.Dto;
using Prirotix.Mobile.Core.Interfaces.Services;
using Prirotix.Mobile.Core.Services.DataManagement;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shiny;
using Common.Mobile.Core.Utilities;

namespace Prirotix.Mobile.Core.Services
{
    public class IncidentData : IIncidentData
    {
        private readonly IDataClient _dataClient;

        public IncidentData(IDataClient dataClient)
        {
            _dataClient = dataClient ?? throw new ArgumentNullException(nameof(dataClient));
        }

        /// <summary>
        /// Posts action=getAll to the "incident" endpoint.
        /// </summary>
        public async Task<Response<IncidentList>> GetAllIncidents()
        {
            Response<IncidentList> getIncidentListResponse = null;

            try
            {
                getIncidentListResponse = await this._dataClient.PostAsync<Response<IncidentList>>("incident",
                    new Dictionary<string, string>
                    {
                         {"action", "getAll"}
                    });
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error getting data from IncidentList", ex));
                // A bare throw keeps the original exception and stack; only the log entry carries
                // the wrapper message.
                throw;
            }

            return getIncidentListResponse;
        }


        /// <summary>
        /// Sends the device state as form fields with action=check; every value is passed as a
        /// string exactly as the caller supplies it.
        /// </summary>
        public async Task<Response<Heartbeat>> SendHeartbeat(string networkConnection, string incidentId, string trackingStatus, string batteryLevel, string applicationState)
        {
            Response<Heartbeat> getHeartBeatResponse = null;

            try
            {
                getHeartBeatResponse = await this._dataClient.PostAsync<Response<Heartbeat>>("heartbeat",
                    new Dictionary<string, string>
                    {
                        {"action", "check"},
                        {"network_connection", networkConnection},
                        {"incident_id", incidentId},
                        {"tracking_status", trackingStatus},
                        {"battery_level", batteryLevel},
                        {"application_state", applicationState},
                    });
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error sending heart beat to server", ex));
                throw;
            }

            return getHeartBeatResponse;
        }

        /// <summary>
        /// Maps the app's status words to the server's labels and posts them to "user" with
        /// action=updateStatus.
        /// </summary>
        public async Task<Response<object>> StatusUpdate(string incidentId, string status)
        {
            string mappedStatus = String.Empty;
            Response<object> statusResponse = null;
            try
            {
                // The match is exact and case-sensitive: "responding" becomes Responding and
                // "staging" becomes On-Scene. Anything else, including null or "Staging", becomes
                // Available.
                switch (status)
                {
                    case "responding":
                        mappedStatus = "Responding";
                        break;
                    case "staging":
                        mappedStatus = "On-Scene";
                        break;
                    default:
                        mappedStatus = "Available";
                        break;
                }

                // Only the action and the mapped status are sent; incidentId is not part of the
                // request.
                statusResponse = await this._dataClient.PostAsync<Response<object>>("user",
                   new Dictionary<string, string>
                   {
                        {"action", "updateStatus"},
                        {"status", mappedStatus}
                   });
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error updating status to Incident", ex));
                throw;
            }

            return statusResponse;
        }

        /// <summary>
        /// Posts the user's current incident id to "user" with action=updateCurrentIncident.
        /// </summary>
        public async Task<Response<object>> CurrentIncidentUpdate(string incidentId)
        {
            Response<object> currentIncidentResponse = null;

            try
            {
                currentIncidentResponse = await this._dataClient.PostAsync<Response<object>>("user",
                    new Dictionary<string, string>
                    {
                        {"action", "updateCurrentIncident"},
                        {"incident_id", incidentId}
                    });
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error updating Current Incident", ex));
                throw;
            }

            return currentIncidentResponse;
        }

        /// <summary>
        /// Asks the "incident" endpoint for the other responders on the given incident.
        /// </summary>
        public async Task<Response<RespondersList>> GetAllOthersRespondersbyIncident(string incidentId)
        {
            Response<RespondersList> getAllOtherResponderssByIncidentResponse = null;

            try
            {
                getAllOtherResponderssByIncidentResponse = await this._dataClient.PostAsync<Response<RespondersList>>("incident",
                    new Dictionary<string, string>
                    {
                            {"action", "getOtherResponders"},
                            {"incident_id", incidentId}
                    });
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error getting data from Other Responders", ex));
                throw;
            }

            return getAllOtherResponderssByIncidentResponse;
        }
    }
}
