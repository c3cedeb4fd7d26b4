/*
 * Fetches global and authentication settings from the server and keeps them in the offline
 * database, and fetches Active Directory settings on demand without caching them.
 * LoadGlobalSettings fills a single-row table that GetGlobalSettings reads, guarded by a static
 * CacheStatus shared across instances. GetAuthenticationSettingsAsync reads its cached row first
 * and contacts the server only when that row is missing or force clears it. It stores whatever it
 * ends up with, even the default, so later calls stay offline.
 */
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using TELRETIA.Portable.DTO;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    /// <summary>
    /// Class that access the API and database for the GlobalSettings
    /// </summary>
    public class GlobalSettingsData : BaseData, IGlobalSettingsData
    {
        public const string SettingsUrl = "/api/v1/Settings";
        public const string AuthUrl = "/api/v1/Auth";

        private readonly IDataClient _dataClient;
        /// <summary>
        /// Static and shared by all instances; only CompletedSuccessfully makes LoadGlobalSettings
        /// skip the request.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public GlobalSettingsData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        /// <summary>
        /// Calls the api and LoadGlobalSettings the result into the global settings cache
        /// </summary>
        /// <returns></returns>
        public async Task LoadGlobalSettings()
        {
            if(CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            CacheStatus = CacheStatus.Started;

            try
            {
                GlobalSettings globalSettings = new GlobalSettings();

                var result = await _dataClient.GetAsync<Response<GlobalSettings>>($"{SettingsUrl}/Global");

                // Without a result, a default-constructed GlobalSettings is cached instead, so
                // GetGlobalSettings then returns that default rather than nothing.
                if (result.Results?.Count > 0)
                {
                    globalSettings = result.Results[0];
                }

                SaveGlobalSettingsCache(globalSettings);
                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                global::Common.Mobile.Core.Utilities.Logger.Log(ex);
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }

        public GlobalSettings GetGlobalSettings()
        {
            // Reads the single cached row; with an empty table this is null.
            return _dataClient.OfflineDB.Table<GlobalSettings>().FirstOrDefault();
        }

        /// <summary>
        /// Queried fresh on each call; an empty result, or any exception while requesting or
        /// reading it, falls through to a response with IsActiveDirectoryEnabled false.
        /// </summary>
        public async Task<ActiveDirectoryResponse> GetActiveDirectorySettings()
        {
            try
            {
                var activeDirectoryResponse = await _dataClient.GetAsync<Response<ActiveDirectoryResponse>>($"{SettingsUrl}/ActiveDirectory");

                if (activeDirectoryResponse != null && activeDirectoryResponse.Results.Any())
                    return (activeDirectoryResponse.Results.FirstOrDefault());
            }
            catch (Exception ex)
            {
                global::Common.Mobile.Core.Utilities.Logger.Log(ex);
            }
            return (new ActiveDirectoryResponse() { IsActiveDirectoryEnabled = false });
        }

        /// <summary>
        /// Save the global settings in offline DB so that app doesn't need to re-retrieve from server every time
        /// </summary>
        /// <param name="settings"></param>
        private void SaveGlobalSettingsCache(GlobalSettings settings)
        {
            Retry((retry) =>
            {
                if (retry == 1)
                {
                    _dataClient.OfflineDB.DropTable<GlobalSettings>();
                    _dataClient.OfflineDB.CreateTable<GlobalSettings>();
                }
                
                // Clearing before the insert keeps the table at one row, which GetGlobalSettings
                // relies on by taking the first.
                _dataClient.OfflineDB.DeleteAll<GlobalSettings>();
                _dataClient.OfflineDB.Insert(settings);
            });
        }

        public async Task<AuthenticationSettingsModel> GetAuthenticationSettingsAsync(bool force = false)
        {
            // With force true the cached row is deleted first, so this returns null and the server
            // is asked again.
            var settings = GetCurrentAuthenticationSettings(force);
            if (settings == null)
            {
                settings = new AuthenticationSettingsModel();
                // This default mode remains when the request fails or does not return exactly one
                // settings entry.
                settings.AuthenticationMode = "ITRAK";
                
                try
                {
                    var response = await _dataClient.GetAsync<Response<AuthenticationSettings>>($"{AuthUrl}/Settings");
                    LoadCurrentAuthenticationSettings(settings, response);
                }
                catch (Exception ex)
                {
                    global::Common.Mobile.Core.Utilities.Logger.Log(ex);
                }

                // The row is stored even after a failed request, so later calls reuse the default
                // until force clears it; the stored row is then read back and returned.
                _dataClient.OfflineDB.InsertOrReplace(settings);

                settings = _dataClient.OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
            }

            return settings;
        }

        private AuthenticationSettingsModel GetCurrentAuthenticationSettings(bool force = false)
        {
            // Creating the table when it is absent lets the delete and query below run on a fresh
            // database.
            if (!_dataClient.TableExists<AuthenticationSettingsModel>())
                _dataClient.OfflineDB.CreateTable<AuthenticationSettingsModel>();

            if (force)
                _dataClient.OfflineDB.DeleteAll<AuthenticationSettingsModel>();

            return _dataClient.OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
        }

        private void LoadCurrentAuthenticationSettings(AuthenticationSettingsModel current, Response<AuthenticationSettings> response)
        {
            // Only a single-entry result is applied; none or several leave current unchanged.
            if (response?.Results?.Count == 1)
            {
                current.AuthenticationMode = response.Results[0].AuthenticationMode;

                // The authority, client and redirect values are copied only for the "MELBEREL"
                // mode; other modes keep them unset.
                if (current.AuthenticationMode != "MELBEREL") 
                    return;

                current.Authority = response.Results[0].Authority;
                current.ClientId = response.Results[0].ClientId;
                current.RedirectUri = response.Results[0].RedirectUri;
                current.PostLogoutRedirectUri = response.Results[0].PostLogoutRedirectUri;
            }
        }
    }
}
