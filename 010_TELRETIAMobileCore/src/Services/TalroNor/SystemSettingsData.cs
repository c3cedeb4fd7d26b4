/*
 * Caches server system settings and the mobile authentication settings in the offline database and
 * resolves them per group. Each setting is a Datum row with a DataType and an optional GroupId. A
 * row for the group overrides the default row whose GroupId is null, and
 * GetGroupDateTimeFormatDict builds each group's date-time pattern from two such settings. The
 * authentication settings live as a single row that is fetched from the server when it is missing
 * or a refresh is forced. Offline, the stored row is returned unchanged. Server values are
 * decrypted before they are saved.
 */
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class SystemSettingsData : BaseData, ISystemSettingsData
    {
        private readonly IDataClient _dataClient;
        private readonly IGroupData _groupData;
        private readonly IConnectivity _connectivityManager;
        public static CacheStatus CacheStatus { get; set; }
        private const string SystemSettingUrl = "/api/systemsetting/?groupId=-1";
        /// <summary>
        /// Key given to StringHelper.DecryptString for the ClientId and redirect URIs in the
        /// authentication response.
        /// </summary>
        private const string CommonSecretKey = "YOUR_SECRET_KEY";

        public SystemSettingsData(IDataClient dataClient, IGroupData groupData, IConnectivity connectivityManager)
        {
            _dataClient = dataClient;
            _groupData = groupData;
            _connectivityManager = connectivityManager;
        }

        public Datum GetIndividualSystemSetting(int? groupId = null, string dataType = "")
        {
            Datum systemSetting = null;

            // DataType is matched case-insensitively; a null dataType argument throws on ToUpper.
            Datum defaultSetting = _dataClient.OfflineDB.Table<Datum>().FirstOrDefault(d => d.GroupId == null && d.DataType.ToUpper() == dataType.ToUpper());
            if (defaultSetting != null)
            {
                systemSetting = defaultSetting;
            }


            // An empty dataType skips the group lookup, so only a default row can be returned.
            if (groupId.HasValue && dataType != "")
            {
                // A group row wins over the default. For example, if both a default "TimeMode" row
                // and one for group 5 exist, the group 5 row is returned.
                Datum groupSetting = _dataClient.OfflineDB.Table<Datum>().FirstOrDefault(d => d.GroupId == groupId && d.DataType.ToUpper() == dataType.ToUpper());
                if (groupSetting != null)
                {
                    systemSetting = groupSetting;
                }
            }
            return systemSetting;
        }

        public async Task LoadSystemSettingData()
        {
            // Unlike the sub-report-type cache, there is no early return, so every call wipes and
            // refetches all settings.
            _dataClient.OfflineDB.DeleteAll<Datum>();

            CacheStatus = CacheStatus.Started;
            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<Datum>>(SystemSettingUrl);
                if (response.Results != null && response.Results.Count > 0)
                {
                    _dataClient.OfflineDB.InsertAll(response.Results, true);
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                // Failures are logged, not rethrown, and leave the table empty because it was
                // cleared first.
                if (CacheStatus != CacheStatus.CompletedSuccessfully) CacheStatus = CacheStatus.CompletedFailed;
            }
          
        }

        public Dictionary<int, string> GetGroupDateTimeFormatDict()
        {
            Dictionary<int, string> groupDateTimeFormat = new Dictionary<int, string>();

            List<int> groupIds = _groupData.GetAllGroupIds();
            // -1 is included so the dictionary also holds an entry for that id, resolved like any
            // other group.
            groupIds.Add(-1);

            foreach (int groupId in groupIds)
            {
                Datum dateOverdDatum = GetIndividualSystemSetting(groupId, "DateFormatOverride");
                Datum timeModeDatum = GetIndividualSystemSetting(groupId, "TimeMode");

                // A group gets an entry only when both settings resolve, from its own row or from
                // the default.
                if (dateOverdDatum is object && timeModeDatum is object)
                {
                    var datePart = dateOverdDatum.Data;
                    // Only "MILITARY", in any letter case, gives a 24-hour pattern. For example, a
                    // date part of "MM/dd/yyyy" with "military" gives "MM/dd/yyyy HHmm", and any
                    // other mode gives "MM/dd/yyyy hh:mm tt".
                    var timePart = timeModeDatum.Data.ToUpper().Equals("MILITARY") ? "HHmm" : "hh:mm tt";

                    string finalFormat = $"{datePart} {timePart}";

                    groupDateTimeFormat.Add(groupId, finalFormat);
                }

            }

            return groupDateTimeFormat;

        }

        public async Task<AuthenticationSettingsModel> GetAuthenticationSettingsAsync(bool force = false)
        {
            var authSettings = GetCurrentAuthenticationSettings();

            // The stored row is reused unless it is missing or force is set. Offline, the stored
            // row, possibly null, is returned as is.
            if (authSettings is null || force)
            {
                if (_connectivityManager.IsConnected)
                {
                    // Starts from "DB" mode, so a failed or empty server response still saves a
                    // DB-mode row.
                    authSettings = new AuthenticationSettingsModel
                    {
                        AuthenticationMode = "DB"
                    };

                    try
                    {
                        var authSettingsResponse = await _dataClient.GetAsync<AuthenticationSettingsModel>("/api/systemsetting/authentication?client=Mobile");
                        LoadCurrentAuthenticationSettings(authSettings, authSettingsResponse);
                    }
                    catch (Exception exception)
                    {
                        Logger.Log(exception);
                    }

                    // A fixed Id of 1 makes InsertOrReplace overwrite the one stored row, which is
                    // then read back.
                    authSettings.Id = 1;
                    _dataClient.OfflineDB.InsertOrReplace(authSettings);
                    authSettings = _dataClient.OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
                }
            }

            return authSettings;
        }

        /// <summary>
        /// Synchronous twin of GetAuthenticationSettingsAsync with the same steps, blocking on the
        /// server call.
        /// </summary>
        public AuthenticationSettingsModel GetAuthenticationSettings(bool force = false)
        {
            var authSettings = GetCurrentAuthenticationSettings();

            if (authSettings is null || force)
            {
                if (_connectivityManager.IsConnected)
                {
                    authSettings = new AuthenticationSettingsModel
                    {
                        AuthenticationMode = "DB"
                    };

                    try
                    {
                        var authSettingsResponse = _dataClient.Get<AuthenticationSettingsModel>("/api/systemsetting/authentication?client=Mobile");
                        LoadCurrentAuthenticationSettings(authSettings, authSettingsResponse);
                    }
                    catch (Exception exception)
                    {
                        Logger.Log(exception);
                    }

                    authSettings.Id = 1;
                    _dataClient.OfflineDB.InsertOrReplace(authSettings);
                    authSettings = _dataClient.OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
                }
            }

            return authSettings;
        }

        private AuthenticationSettingsModel GetCurrentAuthenticationSettings()
        {
            // Creates the table on first use so the query below finds no rows instead of failing.
            if (!_dataClient.TableExists<AuthenticationSettingsModel>())
            {
                _dataClient.OfflineDB.CreateTable<AuthenticationSettingsModel>();
            }

            return _dataClient.OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
        }

        private void LoadCurrentAuthenticationSettings(AuthenticationSettingsModel current, AuthenticationSettingsModel response)
        {
            // A null response or blank mode leaves the "DB" default in place.
            if (response != null && !string.IsNullOrWhiteSpace(response.AuthenticationMode))
            {
                current.AuthenticationMode = response.AuthenticationMode;
                // Only in "MELBEREL" mode are Authority and the decrypted client id and redirect
                // URIs copied; other modes keep the model's unset values.
                if (current.AuthenticationMode == "MELBEREL")
                {
                    current.Authority = response.Authority;
                    current.ClientId = StringHelper.DecryptString(response.ClientId, CommonSecretKey);
                    current.RedirectUri = StringHelper.DecryptString(response.RedirectUri, CommonSecretKey);
                    current.PostLogoutRedirectUri = StringHelper.DecryptString(response.PostLogoutRedirectUri, CommonSecretKey);
                }
            }
        }

        /// <summary>
        /// Delegates the schema update of the authentication settings table to the data client.
        /// </summary>
        public void EnsureTablesAreMigrated()
        {
            _dataClient.EnsureTableIsMigrated<AuthenticationSettingsModel>();
        }
    }
}
