/*
 * Handles the signed-in user: login and logout, the local settings row, call sign changes and
 * throttled location reports. Login only returns the server reply. A caller must pass a successful
 * reply to ProcessPrirotixLoginResponse, which inserts the row that DataClient then uses to sign
 * every later request. Settings are read as the first PrirotixUserSettings row. Most methods log
 * exceptions and return null or the partial result instead of throwing.
 */
using Prirotix.Mobile.Core.Dto;
using Prirotix.Mobile.Core.Interfaces.Services;
using Prirotix.Mobile.Core.Models;
using Prirotix.Mobile.Core.Services.DataManagement;
using SQLite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using Shiny;

namespace Prirotix.Mobile.Core.Services
{
    public class UserData : IUserData
    {
        private readonly IDataClient _dataClient;
        /// <summary>
        /// The getter returns null when the table or its row is missing; the setter then silently
        /// does nothing.
        /// </summary>
        public bool? IsLocationTrackingEnabled { 
            get
            {
                return GetUserSettingsFromSqlite()?.IsLocationTrackingEnabled;
            }
            set 
            {
                var userSettings = GetUserSettingsFromSqlite();
                if (userSettings != null)
                {
                    userSettings.IsLocationTrackingEnabled = value;
                    _dataClient.OfflineDB.Update(userSettings);
                }
            }
        }

        /// <summary>
        /// The getter falls back to 0 when there is no row. The setter expects a row to exist.
        /// </summary>
        public int MapType
        {
            get
            {
                return _dataClient.OfflineDB.Table<PrirotixUserSettings>().FirstOrDefault()?.MapType ?? 0;
            }
            set
            {
                var userSetting = _dataClient.OfflineDB.Table<PrirotixUserSettings>().FirstOrDefault();
                userSetting.MapType = value;
                _dataClient.OfflineDB.Update(userSetting);       
            }

        }

        /// <summary>
        /// The stored value is marked as UTC on read; with no row or no stored date it returns
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LastPositionUpdateDate 
        { 
            get
            {
                var updateDate = _dataClient.OfflineDB.Table<PrirotixUserSettings>().FirstOrDefault()?.LastPositionUpdateDate;
                if (updateDate.HasValue) return DateTime.SpecifyKind(updateDate.Value, DateTimeKind.Utc);
                else return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Fixed freshness window that SendUserLocation uses to skip repeated positions.
        /// </summary>
        public int LastPositionMaxAgeInMinutes
        {
            get
            {
                return 3;
            }
        }

        public UserData(IDataClient dataClient)
        {
            _dataClient = dataClient ?? throw new ArgumentNullException(nameof(dataClient));
        }

        /// <summary>
        /// The URL ends in "/login", so DataClient adds only the app token. The result is null only
        /// if an exception other than the HTTP ones handled in PostAsync occurs.
        /// </summary>
        public async Task<Response<AuthenticateResponse>> Login(string username, string password)
        {
            Response<AuthenticateResponse> result = null;
            try
            {
                var values = new Dictionary<string, string>
                {
                    {"username", username},
                    {"password", password}
                };

                result = await _dataClient.PostAsync<Response<AuthenticateResponse>>("login", values);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// Without a stored user, nothing is sent and null is returned. Otherwise the logout call
        /// is made while the credentials still exist, so it can be signed.
        /// </summary>
        public async Task<Response> Logout()
        {
            Response result = null;
            var userSettings = GetUserSettingsFromSqlite();

            if (userSettings == null)
            {
                return result;
            }

            try
            {
                result = await _dataClient.PostAsync<Response<string>>("logout", new Dictionary<string, string>
                {
                    {"action", "logout"}
                });
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            finally
            {
                // Runs whether the call succeeded, failed or threw, so the local credentials are
                // always cleared.
                DeleteUserSettingsFromSqlite();
            }

            return result;
        }

        public async Task<Response> ChangeCallSign(string callSignUpdate)
        {
            Response result = null;
            
            try
            {
                var values = new Dictionary<string, string>
                {
                    {"action", "updateCallsign"},
                    {"callsign", callSignUpdate}
                };

                result = await _dataClient.PostAsync<Response>("user", values);

                // The local call sign changes only after the server reports success.
                if(result.Success)
                {
                    // Expects a stored row. An exception here is caught below, and the
                    // already-successful result is still returned.
                    var myUserSettings = _dataClient.OfflineDB.Table<PrirotixUserSettings>().FirstOrDefault();
                    myUserSettings.CallSign = callSignUpdate;

                    _dataClient.OfflineDB.Update(myUserSettings);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// Throws when either the reply or its Data is null. Otherwise it adds a new settings row
        /// built from the login data.
        /// </summary>
        public void ProcessPrirotixLoginResponse(Response<AuthenticateResponse> authenticateResponse)
        {
            if (authenticateResponse?.Data == null)
                throw new ArgumentNullException(nameof(authenticateResponse));

            var authenticationData = authenticateResponse.Data;
            var settings = MapAuthenticationResponseToUserSettings(authenticationData);
            _dataClient.OfflineDB.Insert(settings);
        }

        public PrirotixUserSettings GetUserSettingsFromSqlite()
        {
            // No table info means the table is absent, for example after DropOfflineTables, so
            // null is returned instead of querying a missing table.
            if (!_dataClient.OfflineDB.GetTableInfo(nameof(PrirotixUserSettings)).Any())
            {
                return null;
            }
            return _dataClient.OfflineDB.Table<PrirotixUserSettings>().FirstOrDefault();
        }

        /// <summary>
        /// Copies the server's view of the user into the stored row. Returns true only when SQLite
        /// reports at least one updated row.
        /// </summary>
        public bool UpdateUserDataToSqlite(User user)
        {
            if (!_dataClient.OfflineDB.GetTableInfo(nameof(PrirotixUserSettings)).Any())
            {
                return false;
            }

            var prirotixUserSettings = GetUserSettingsFromSqlite();

            if (prirotixUserSettings == null)
            {
                return false;
            }
            else
            {
                prirotixUserSettings.Name = user.Name;
                prirotixUserSettings.Status = user.Status;
                prirotixUserSettings.CallSign = user.CallSign;
                prirotixUserSettings.IncidentId = user.IncidentId;
                // A null TaskId is stored as null here, while the mapping at login stores "" for
                // the same case.
                prirotixUserSettings.TaskId = user.TaskId?.ToString();
                prirotixUserSettings.CoordinateTimestamp = user.CoordinateTimestamp;

                int success = _dataClient.OfflineDB.Update(prirotixUserSettings);
                return success > 0;
            }
        }

        /// <summary>
        /// Removes every row but keeps the table.
        /// </summary>
        public void DeleteUserSettingsFromSqlite()
        {
            _dataClient.OfflineDB.DeleteAll<PrirotixUserSettings>();
        }

        /// <summary>
        /// Skips the send when the user moved less than 2 m and the last send is under 3 minutes
        /// old. For example, a send at 10:00 UTC followed by a 1.5 m move at 10:02 is skipped, but
        /// the same move at 10:04 is sent.
        /// </summary>
        public async Task<Response> SendUserLocation(double latitude, double longitude)
        {
            Response result = null;

            try
            {
                if (GetUserSettingsFromSqlite() == null)
                {
                    return result;
                }

                var sendPosition = true;
                var userSettings = _dataClient.OfflineDB.Table<PrirotixUserSettings>().FirstOrDefault();

                if(userSettings.LastPositionUpdateDate.HasValue)
                {
                    var currentPosition = new Position(latitude, longitude);
                    // Assumes coordinates are present whenever a date is, since all three are
                    // written together below.
                    var lastSavedPosition = new Position(userSettings.Latitude.Value, userSettings.Longitude.Value);
                    var distance = currentPosition.GetDistanceTo(lastSavedPosition);

                    if (distance.TotalMeters < 2)
                    {
                        if(userSettings.LastPositionUpdateDate.Value.AddMinutes(LastPositionMaxAgeInMinutes) > DateTime.UtcNow)
                        {
                            sendPosition = false;
                        }
                    }
                }

                if(!sendPosition)
                {
                    Console.WriteLine("Ignoring position, User didn't move and last position is still fresh");
                    return result;
                }

                // en-US formatting keeps a period as the decimal separator on any device culture,
                // so 52.5 is never sent as "52,5".
                var numberFormatInfo = CultureInfo.GetCultureInfo("en-US").NumberFormat;
                var values = new Dictionary<string, string>
                {
                    {"action", "updateUserLocation"},
                    {"latitude", latitude.ToString(numberFormatInfo)},
                    {"longitude", longitude.ToString(numberFormatInfo)},
                };

                result = await _dataClient.PostAsync<Response>("user", values);
                Console.WriteLine($"%%%%%%%%%%%%%%%%Result.Success {result.Success} ");

                // Position and time are saved only on success, so a failed send is not throttled
                // and is tried again on the next call.
                if(result.Success)
                {
                    userSettings.Latitude = latitude;
                    userSettings.Longitude = longitude;
                    userSettings.LastPositionUpdateDate = DateTime.UtcNow;

                    _dataClient.OfflineDB.Update(userSettings);
                }

            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// A null TaskId becomes "" through Nullable ToString. Position, map and tracking fields
        /// stay null until they are set later.
        /// </summary>
        private PrirotixUserSettings MapAuthenticationResponseToUserSettings(AuthenticateResponse authenticationData)
        {
            return new PrirotixUserSettings
            {
                AuthenticateId = authenticationData.Id,
                Name = authenticationData.Name,
                IncidentId = authenticationData.IncidentId,
                TaskId = authenticationData.TaskId.ToString(),
                Status = authenticationData.Status,
                AccessKeyId = authenticationData.AccessKeyId,
                Secret = authenticationData.Secret,
                SecurityToken = authenticationData.SecurityToken,
                Sid = authenticationData.Sid,
                CallSign = authenticationData.CallSign,
            };
        }
    }
}
