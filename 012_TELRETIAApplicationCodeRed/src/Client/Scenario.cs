/*
 * Drives the scenario endpoints: Create, Update, Get and Delete work under api/scenario, and
 * Launch posts to api/scenario/{id}/launch. All five forward to one private GetResponse whose
 * optional parameters cover every operation, so each public method supplies only what its request
 * uses. Successful replies fill Scenarios, and a successful launch also replaces ScenarioLaunch
 * with the parsed launch record. Scenarios is emptied on every call, while ScenarioLaunch keeps
 * the last successful launch until the next one. The inherited ReasonPhrase, StatusCode and
 * Exception report the latest outcome.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using TELRETIA.Application.CodeRed.Interface;
using Newtonsoft.Json;
using TELRETIA.Application.CodeRed.Models;

namespace TELRETIA.Application.CodeRed.Client
{
    public class Scenario<T> : CodeRedBase, IScenario<T> where T : class, IScenarioModel, new()
    {
        public List<T> Scenarios { get; set; }
        /// <summary>
        /// Starts as an empty ScenarioLaunchModel rather than null, so it can be read before any
        /// launch.
        /// </summary>
        public IScenarioLaunchModel ScenarioLaunch { get; set; }

        public Scenario(HttpClient httpClient) : base(httpClient)
        {
            this.Scenarios = new List<T>();
            this.ScenarioLaunch = new ScenarioLaunchModel();
        }

        public bool Create(string ScenarioName, int AudienceID, int MessageID, bool IsEmergency)
        {
            // ScenarioID 0 is passed, but the Create branch does not put it in the URL.
            return GetResponse(Function.Create, ScenarioName, 0, AudienceID, MessageID, IsEmergency);
        }

        public bool Update(string ScenarioName, int ScenarioID, int AudienceID, int MessageID, bool IsEmergency)
        {
            return GetResponse(Function.Update, ScenarioName, ScenarioID, AudienceID, MessageID, IsEmergency);
        }

        public bool Get(int ScenarioID)
        {
            return GetResponse(Function.Get, null, ScenarioID);
        }

        public bool Delete(int ScenarioID)
        {
            return GetResponse(Function.Delete, null, ScenarioID);
        }

        public bool Launch(int ScenarioID, string LaunchCode, bool AutoRecall = false)
        {
            // ScheduleTime is passed empty, so a launch made through this method never sends a
            // ScheduleTime field.
            return GetResponse(Function.Launch, null, ScenarioID, 0, 0, false, "", AutoRecall, LaunchCode);
        }

        bool GetResponse(Function function, string ScenarioName = null, int ScenarioID = 0, int AudienceID = 0, int MessageID = 0, bool IsEmergency = false, string ScheduleTime = "", bool AutoRecall = false, string LaunchCode = "")
        {
            HttpContent content = null;
            this.Scenarios.Clear();
            base.Exception = null;
            try
            {
                if ((function == Function.Create) || (function == Function.Update))
                {
                    // bool.ToString gives "True" or "False", so the flag goes out as, for example,
                    // Emergency=True, and ids are sent as decimal text such as AudienceID=12.
                    content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("AudienceID", AudienceID.ToString()),
                        new KeyValuePair<string, string>("MessageID", MessageID.ToString()),
                        new KeyValuePair<string, string>("Name", ScenarioName),
                        new KeyValuePair<string, string>("Emergency", IsEmergency.ToString())
                    });
                }
                switch (function)
                {
                    case Function.Create:
                        this.Response = this.Client.PostAsync("api/scenario", content).Result;
                        break;
                    case Function.Update:
                        this.Response = this.Client.PutAsync($"api/scenario/{ScenarioID}", content).Result;
                        break;
                    case Function.Get:
                        this.Response = this.Client.GetAsync(($"api/scenario" + ((ScenarioID > 0) ? ($"/{ScenarioID}") : ""))).Result;
                        break;
                    case Function.Delete:
                        this.Response = this.Client.DeleteAsync($"api/scenario/{ScenarioID}").Result;
                        break;
                    case Function.Launch:
                        // The launch body is built here because its fields are optional:
                        // LaunchCode is always sent, ScheduleTime only when non-empty and
                        // AutoRecall only when true. For example, Launch(7, "1234", true) posts
                        // LaunchCode=1234&AutoRecall=True to api/scenario/7/launch.
                        List<KeyValuePair<string, string>> lContent = new List<KeyValuePair<string, string>>();
                        lContent.Add(new KeyValuePair<string, string>("LaunchCode", LaunchCode));
                        if (ScheduleTime != "")
                        {
                            lContent.Add(new KeyValuePair<string, string>("ScheduleTime", ScheduleTime));
                        }
                        if (AutoRecall)
                        {
                            lContent.Add(new KeyValuePair<string, string>("AutoRecall", AutoRecall.ToString()));
                        }
                        content = new FormUrlEncodedContent(lContent);
                        try
                        {
                            // Raises the client-wide timeout to 300 seconds for the launch.
                            // HttpClient throws InvalidOperationException if Timeout is set after
                            // the client has sent a request, and the empty catch lets the launch
                            // go ahead under the existing timeout. When the set succeeds, the new
                            // timeout also applies to later calls on this client.
                            this.Client.Timeout = new TimeSpan(0, 0, 300);
                        }
                        catch { }
                        this.Response = this.Client.PostAsync($"api/scenario/{ScenarioID}/launch", content).Result;
                        break;
                    default:
                        this.Response.ReasonPhrase = "Invalid function code.";
                        this.Response.StatusCode = (HttpStatusCode)0;
                        return false;
                }
                if (this.Response.IsSuccessStatusCode)
                {
                    // A launch reply is parsed twice from the same body: once as T into Scenarios,
                    // and once below as a ScenarioLaunchModel.
                    if ((function == Function.Create) || (function == Function.Update) || (function == Function.Get) || (function == Function.Launch))
                    {
                        // Only a Get with an id of zero or less returns an array; every other
                        // parsed reply is a single object.
                        if ((function == Function.Get) && (ScenarioID <= 0))
                        {
                            this.Scenarios = JsonConvert.DeserializeObject<List<T>>(this.Response.Content.ReadAsStringAsync().Result);
                        }
                        else
                        {
                            this.Scenarios.Add(JsonConvert.DeserializeObject<T>(this.Response.Content.ReadAsStringAsync().Result));
                        }
                    }
                    if (function == Function.Launch)
                    {
                        this.ScenarioLaunch = JsonConvert.DeserializeObject<ScenarioLaunchModel>(this.Response.Content.ReadAsStringAsync().Result);
                    }
                }
                base.ReasonPhrase = this.Response.ReasonPhrase;
                base.StatusCode = this.Response.StatusCode;
                return this.Response.IsSuccessStatusCode;
            }
            catch (Exception aException)
            {
                // Any exception, including a launch that runs past the timeout, is reported as
                // BadRequest with its message and kept in Exception.
                base.ReasonPhrase = aException.Message;
                base.StatusCode = HttpStatusCode.BadRequest;
                base.Exception = aException;
                return false;
            }
        }
    }
}
