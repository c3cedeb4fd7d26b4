/*
 * Stores the signed-in user's data in the offline database and makes the user-related server
 * calls. ProcessMobileLoginResponse writes one login response across several tables: the login
 * row, permissions, groups, current user, modules and person. Getters such as GetUser, GetPerson,
 * GetModules and GetMobileLogin read those rows back, so they return null or empty until a login
 * has been processed. Logout, officer lists, name lookups, the profile image, device registration
 * and GPS reports go through the data client's HTTP methods, and most of them log exceptions and
 * return null, false or an empty result. Each instance subscribes to a token-update message when
 * constructed and unsubscribes in Dispose, and it keeps the last sent GPS position, accuracy and
 * time to throttle reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Resources;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using AutoNumberingSetting = TELRETIA.Dto.AutoNumberingSetting;
using Datum = TELRETIA.Dto.Datum;
using DigitalMediaManager = TELRETIA.Dto.DigitalMediaManager;
using GeoLocation = TELRETIA.Dto.GeoLocation;
using GeoLocationRequest = TELRETIA.Dto.GeoLocationRequest;
using GeoPosition = TELRETIA.Dto.GeoPosition;
using Group = TELRETIA.Dto.Group;
using GroupMember = TELRETIA.Dto.GroupMember;
using GroupModule = TELRETIA.Dto.GroupModule;
using Module = TELRETIA.Dto.Module;
using MobileLogin = TELRETIA.Dto.MobileLogin;
using MobileLogout = TELRETIA.Dto.MobileLogout;
using Permission = TELRETIA.Dto.Permission;
using Person = TELRETIA.Dto.Person;
using Report = TELRETIA.Dto.Report;
using User = TELRETIA.Dto.User;
using Xamarin.Forms;
using Shiny;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
	/// <summary>
	/// Silences the analyzer warning about blocking on a task, which covers the .Wait() in
	/// HandleFirebaseTokenUpdated.
	/// </summary>
	[SuppressMessage("ReSharper", "AsyncConverter.AsyncWait")]
    public class UserData : BaseData, IUserData
    {
        /// <summary>
        /// Relative endpoint that SaveMobileSafetyCheckOfficerTimer posts to.
        /// </summary>
        private const string MobileSafetyCheckUrl = "/api/MobileSafetyCheckOfficer";
        /// <summary>
        /// Distance threshold in meters, compared against TotalMeters in SaveUserPositionAsync. The
        /// test is strictly greater, so a move of exactly 10 m does not by itself trigger a send.
        /// </summary>
        private const int XDistance = 10;
        /// <summary>
        /// Half-width of the accuracy band around LastKnownAccuracy. For example, with a last
        /// accuracy of 15, a new accuracy below 5 or above 25 triggers a send.
        /// </summary>
        private const int XAccuracy = 10;

        /// <summary>
        /// Static, so the value is shared by every instance. The login-processing methods below
        /// move it from Started to CompletedSuccessfully.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }
        /// <summary>
        /// Null until the first report is sent. Only SaveUserPositionAsync sets it, and it holds
        /// the last position sent rather than the last position received.
        /// </summary>
        public Position LastKnownPosition { get; private set; }
        public double? LastKnownAccuracy { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue, which the time-based resend check treats as never sent.
        /// </summary>
        public DateTime LastGPSPositionSentDate { get; set; }

		private readonly IDataClient _dataClient;
		private readonly global::Common.Mobile.Core.Services.IToastService _toastService;
		private readonly ICacheManager _cacheManager;
		private readonly IDeviceManager _deviceManager;
		private readonly IGpsService _gpsService;
		private readonly IMessagingCenter _messagingCenter;

        /// <summary>
        /// Resolves every dependency from the DI container and forwards them to the main
        /// constructor.
        /// </summary>
        public UserData()
                : this(DI.Get<ICacheManager>(), DI.Get<IDataClient>(), DI.Get<global::Common.Mobile.Core.Services.IToastService>(), DI.Get<IDeviceManager>(), DI.Get<IGpsService>(), DI.Get<IMessagingCenter>())
        {
        }

        public UserData(ICacheManager cacheManager, IDataClient dataClient, 
			global::Common.Mobile.Core.Services.IToastService toastService, IDeviceManager deviceManager, 
			IGpsService gpsService, IMessagingCenter messagingCenter)
        {
            _cacheManager = cacheManager;
            _dataClient = dataClient;
            _toastService = toastService;
			_deviceManager = deviceManager;
			_gpsService = gpsService;
			_messagingCenter = messagingCenter;

			// The subscription lasts until Dispose(true) removes it, so an instance that is never
			// disposed keeps receiving token updates.
			_messagingCenter.Subscribe<IApplicationSettings>(this, "FirebaseTokenUpdated", HandleFirebaseTokenUpdated);
        }

        /// <summary>
        /// Citation, case and BOLO reports are mapped to explicit module types. Any other report
        /// type uses its own integer value as the module ID. The result is the module's
        /// CustomLabel, or an empty string when no row matches or the label is null. Each call
        /// queries the module table again.
        /// </summary>
        public string GetModuleName(ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.CitationReport:
                    ZenmerelModuleType citationModuleID = ZenmerelModuleType.Citation;
                    var citationModule = GetModules().FirstOrDefault(m => m.ID == (int) citationModuleID);

                    return citationModule?.CustomLabel ?? string.Empty;
                case ReportType.CaseReport:
				    ZenmerelModuleType caseReportModuleID = ZenmerelModuleType.CaseReport;
				    var caseReportModule = GetModules().FirstOrDefault(m => m.ID == (int) caseReportModuleID);
				
				    return caseReportModule?.CustomLabel ?? string.Empty;
				case ReportType.BoloReport:
					ZenmerelModuleType boloReportModuleID = ZenmerelModuleType.Bolo;
					var boloReportModule = GetModules().FirstOrDefault(m => m.ID == (int)boloReportModuleID);

					return boloReportModule?.CustomLabel ?? string.Empty;
				default:
                    var module = GetModules().FirstOrDefault(m => m.ID == (int) reportType);

                    return module?.CustomLabel ?? string.Empty;
            }
        }

        /// <summary>
        /// Both branches look up the module whose ID equals the enum's integer value. The method
        /// returns that module's CustomLabel, or an empty string when there is none.
        /// </summary>
        public string GetModuleNameByZenmerelModuleType(ZenmerelModuleType moduleType)
        {
            Module module = null;

            if (moduleType == ZenmerelModuleType.PassDownLog)
            {
                ZenmerelModuleType passDownLogModuleID = ZenmerelModuleType.PassDownLog;
                module = GetModules().FirstOrDefault(m => m.ID == (int) passDownLogModuleID);
            }
            else
            {
                module = GetModules().FirstOrDefault(m => m.ID == (int) moduleType);
            }
            
			return module?.CustomLabel ?? string.Empty;
        }

        /// <summary>
        /// GroupModule and AutoNumberingSetting rows are appended here and never deleted. The
        /// method always returns true; a failure surfaces as an exception, which
        /// ProcessMobileLoginResponse catches.
        /// </summary>
        public bool InitializeGroupTables(List<Group> groups, List<GroupMember> groupMemberships)
        {
            // The bool passed to InsertAll runs each batch in one transaction. Groups and
            // memberships are cleared and rebuilt here.
            _dataClient.OfflineDB.DeleteAll<GroupMember>();
            _dataClient.OfflineDB.InsertAll(groupMemberships, true);
            _dataClient.OfflineDB.DeleteAll<Group>();

            foreach (var group in groups)
            {
                // Re-reads the stored groups on every iteration, so groups inserted earlier in
                // this loop count as already present.
                var currentSetOfGroups = _dataClient.OfflineDB.Table<Group>().ToList();

                var currentGroup = currentSetOfGroups.FirstOrDefault(g => g.Id.Equals(group.Id));

                // A group is inserted only when no stored group shares its Id, a check that also
                // covers the empty table. If the list repeats an Id, only the first occurrence is
                // stored, together with its modules and numbering settings.
                if (currentSetOfGroups.Count == 0 || currentGroup == null)
                {
                    _dataClient.OfflineDB.Insert(group);

                    if (group.GroupModules.Any())
                    {
                        _dataClient.OfflineDB.InsertAll(group.GroupModules.ToList(), typeof(GroupModule), true);
                    }

                    if (group.AutoNumberingSettings != null && group.AutoNumberingSettings.Any())
                    {
                        _dataClient.OfflineDB.InsertAll(group.AutoNumberingSettings, typeof(AutoNumberingSetting), true);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces every stored module. CacheStatus is left at Started here, because
        /// ProcessMobileLoginResponsePerson, which ProcessMobileLoginResponse calls next, sets it
        /// to CompletedSuccessfully.
        /// </summary>
        public void ProcessMobileLoginResponseModules(List<Module> modules)
        {
            _dataClient.OfflineDB.DeleteAll<Module>();
            CacheStatus = CacheStatus.Started;
            _dataClient.OfflineDB.InsertAll(modules, true);
        }

        /// <summary>
        /// Replaces the single CurrentPerson row with a wrapper around the given person. GetPerson
        /// and GetUserFullName read this row back.
        /// </summary>
        public void ProcessMobileLoginResponsePerson(Person person)
        {
            _dataClient.OfflineDB.DeleteAll<CurrentPerson>();
            CacheStatus = CacheStatus.Started;
            _dataClient.OfflineDB.Insert(new Models.CurrentPerson(person));
            CacheStatus = CacheStatus.CompletedSuccessfully;
        }

        /// <summary>
        /// Returns false only when the response or its Results list is null. Otherwise it uses only
        /// the first result, runs all writes on a thread-pool task and returns true once that task
        /// finishes. Exceptions outside the group step propagate through the awaited task to the
        /// caller.
        /// </summary>
        public async Task<bool> ProcessMobileLoginResponse(ResponseDTO<MobileLogin> MLR)
        {
            if (MLR?.Results == null)
                return false;

            await Task.Run((() =>
            {
                CacheStatus = CacheStatus.Started;
                _dataClient.OfflineDB.DeleteAll<MobileLogin>();
                _dataClient.OfflineDB.Insert(MLR.Results[0]);
                _dataClient.OfflineDB.InsertAll(MLR.Results[0].Permissions, true);

                try
                {
                    // The group step is isolated, so a group failure is logged and recorded in
                    // GroupData.CacheStatus while the user, module and person rows are still
                    // written.
                    GroupData.CacheStatus = CacheStatus.Started;
                    InitializeGroupTables(MLR.Results[0].Groups, MLR.Results[0].GroupMemberships);
                    GroupData.CacheStatus = CacheStatus.CompletedSuccessfully;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                    GroupData.CacheStatus = CacheStatus.CompletedFailed;
                }

                // Clears the table so GetUser, which takes the first row, always sees the newly
                // signed-in user.
                _dataClient.OfflineDB.DeleteAll<Models.CurrentUser>();
                _dataClient.OfflineDB.Insert(new Models.CurrentUser(MLR.Results[0].CurrentUser));

                ProcessMobileLoginResponseModules(MLR.Results[0].Modules);
                ProcessMobileLoginResponsePerson(MLR.Results[0].CurrentUser.Person);
            }));

            return true;
        }

        /// <summary>
        /// Migrates the table before reading. Returns null when no login has been stored.
        /// </summary>
        public MobileLogin GetMobileLogin()
        {
            _dataClient.EnsureTableIsMigrated<MobileLogin>();

            return _dataClient.OfflineDB.Table<MobileLogin>().FirstOrDefault();
        }

        /// <summary>
        /// Callers filter this table; the two module-name lookups above depend on it.
        /// </summary>
        public IEnumerable<Module> GetModules()
        {
            return _dataClient.OfflineDB.Table<Module>();
        }

        /// <summary>
        /// Returns an empty string when there is no current user or when User1 is null.
        /// </summary>
        public string GetUserName()
        {
            var currentUser = GetUser();

            return currentUser?.User1 ?? string.Empty;
        }

        /// <summary>
        /// Reads the CurrentUser row written at login and returns it as a User. A missing row or a
        /// database exception gives null, which LogoutAsync, SaveUserPositionAsync and
        /// GetUserImageAsync treat as no signed-in user.
        /// </summary>
        public User GetUser()
        {
            try
            {
                return _dataClient.OfflineDB.Table<Models.CurrentUser>().FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Two cached lookups: the user's fk_Person, then the Person with that Id. A database
        /// exception is logged and gives null.
        /// </summary>
        public Person GetPersonByUserId(int? userId)
        {
            try
            {
                var personId = _dataClient.OfflineDB.Table<User>().FirstOrDefault(u => u.Id == userId)?.fk_Person;
                return _dataClient.OfflineDB.Table<Person>().FirstOrDefault(p => p.Id == personId);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        public Person GetPerson()
        {
            return _dataClient.OfflineDB.Table<Models.CurrentPerson>().FirstOrDefault();
        }

        /// <summary>
        /// Migrates the login, current-user, group, group-module and datum tables before they are
        /// read.
        /// </summary>
        public void EnsureTablesAreMigrated()
        {
            _dataClient.EnsureTableIsMigrated<MobileLogin>();
            _dataClient.EnsureTableIsMigrated<Models.CurrentUser>();
            _dataClient.EnsureTableIsMigrated<Group>();
            _dataClient.EnsureTableIsMigrated<GroupModule>();
            _dataClient.EnsureTableIsMigrated<Datum>();
        }

        /// <summary>
        /// A null return means the login failed with an exception. Callers must check for null as
        /// well as for the response status.
        /// </summary>
        public async Task<ResponseDTO<MobileLogin>> LoginAsync(string userName, string userPassword, string baseUri, bool isEncrypted = false)
        {
            try
            {
                return await _dataClient.LoginAsync(userName, userPassword, baseUri, isEncrypted);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns true without calling the server when the device is offline or disconnected, the
        /// server is unavailable, or the user is not authenticated. Returns false when there is no
        /// user Id or login row, or while a cache download is still running. Otherwise it returns
        /// true only when the server logout returns a non-null response.
        /// </summary>
        public async Task<bool> LogoutAsync(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode,
            bool isServerUnavailable = false, bool isAuthenticated = true, bool isManualLogout = false)
        {
            if (!isCurrentlyConnected || isCurrentlyInOfflineMode || isServerUnavailable || !isAuthenticated)
                return true;

            var currentUser = GetUser();

            if (currentUser == null || !currentUser.Id.HasValue)
                return false;

            var loggedInData = _dataClient.OfflineDB.Table<MobileLogin>().FirstOrDefault();

            if (loggedInData == null)
                return false;

            // Logout is refused while the module cache download is unfinished, or, for logins with
            // guard tour, while the guard tour cache download is unfinished.
            if ((_cacheManager.IsModuleCacheDownloadStarted() && !_cacheManager.IsModuleCacheDownloadComplete()) ||
                (loggedInData.HasGuardTour && _cacheManager.IsGuardTourCacheStarted() && !_cacheManager.IsGuardTourCacheDownloadComplete()))
            {
				// The toast is marshalled to the UI thread because this method can run on a
				// background thread.
				_deviceManager.RunOnUiThread(() =>
                    _toastService.SendToast(ToastNotificationType.Warning, "Warning:", NotificationResources.WarningWaitForCacheToFinishDownloading, 3));

                return false;
            }

            var currentUserId = currentUser.Id.Value;
            var sessionId = loggedInData.sessionId;

            // The cache status is reset before the server call, so it stays reset even when the
            // logout request fails.
            _cacheManager.ResetCacheStatus();

            try
            {
                var response = _dataClient.Logout(sessionId, currentUserId);

                if (response != null)
				{
                    await _dataClient.LogoutMelberelOidcAsync();

					// Reads the login row again to decide whether the GPS manager was started and
					// must be stopped.
					var loginData = GetMobileLogin();

					var hasGeoMapping = loginData.HasGeoMapping;

					if (hasGeoMapping)
					{
						await _gpsService.StopGpsManager();
					}

					// Only a manual logout clears the stored AlertButtonKey. Other logouts keep it
					// on the login row.
					if (isManualLogout)
					{
						loggedInData.AlertButtonKey = null;
						_dataClient.OfflineDB.Update(loggedInData);
					}

					return true;
				}
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return false;
        }

        /// <summary>
        /// Returns false when the device is disconnected or offline, because no ping is attempted.
        /// Otherwise it returns true when KeepSessionAlive reports failure.
        /// </summary>
        public bool IsUnableToPing(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode)
        {
            if (!isCurrentlyConnected || isCurrentlyInOfflineMode)
                return false;

            return !_dataClient.KeepSessionAlive();
        }

        public async Task<List<User>> GetGroupMemberUserList(params int[] groupIds)
        {
            ResponseDTO<User> response = null;

            // Repeats the parameter once per Id. For example, Ids 3 and 7 give
            // "/api/user/?groupIds=3&groupIds=7", and no Ids give "/api/user/?groupIds=".
            var webserviceUri = "/api/user/?groupIds=" + string.Join("&groupIds=", groupIds);

            try
            {
                response = await _dataClient.GetAsync<ResponseDTO<User>>(webserviceUri);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            // A failed request or a null Results list gives an empty list, never null.
            return response?.Results ?? new List<User>();
        }

        public List<KeyValuePair<int, string>> GetGroupMemberOfficerIdAndNameList(int groupId)
        {
            var webserviceUri = $"/api/user/?groupId={groupId}";

            return GetOfficerNameList(webserviceUri);
        }

        /// <summary>
        /// A positive groupId lists that group's members. A groupId of zero or less lists the users
        /// visible under the given user's permissions.
        /// </summary>
        public List<KeyValuePair<int, string>> GetGroupMemberOfficerIdAndNameListByUserPermissions(int userId, int groupId)
        {
            if (groupId > 0)
            {
                return GetGroupMemberOfficerIdAndNameList(groupId);
            }

            var webserviceUri = $"/api/user/?UserIdPermissionFilter={userId}";

            return GetOfficerNameList(webserviceUri);
        }

        /// <summary>
        /// Makes a blocking request. Users without a Person are skipped, and each entry pairs the
        /// user Id with "LastName, FirstName". A failed request or no results gives an empty list.
        /// </summary>
        private List<KeyValuePair<int, string>> GetOfficerNameList(string webserviceUri)
        {
            ResponseDTO<User> response = null;

            try
            {
                response = _dataClient.Get<ResponseDTO<User>>(webserviceUri);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            if (response != null && response.Results != null && response.Results.Count > 0)
            {
                var officerList = new List<KeyValuePair<int, string>>();
                foreach (var user in response.Results)
                {
                    if (user.Person != null)
                    {
                        officerList.Add(new KeyValuePair<int, string>(user.Id.Value,
                                    $"{user.Person.LastName}, {user.Person.FirstName}"));
                    }
                }
                return officerList;
            }

            return new List<KeyValuePair<int, string>>();
        }

        /// <summary>
        /// Returns null when userId is null or the request throws.
        /// </summary>
        public ResponseDTO<User> GetUserById(int? userId)
        {
            ResponseDTO<User> response = null;

            if (userId.HasValue)
            {
                try
                {
                    var webserviceUri = $"/api/user/?Id={userId}";

                    response = _dataClient.Get<ResponseDTO<User>>(webserviceUri);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }

            return response;
        }

        /// <summary>
        /// Cache-only lookup. A database exception is logged and gives null.
        /// </summary>
        public User GetUserByIdFromCache(int? userId)
        {
            try
            {
                return _dataClient.OfflineDB.Table<User>().FirstOrDefault(u => u.Id == userId);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Tries the offline cache first and formats the name as "First Last". When the cache has
        /// no usable name, it fetches the user and then that user's person from the server. Returns
        /// an empty string when neither source has a match.
        /// </summary>
        public string GetUserFullNameById(int? userId)
        {
            var personId = _dataClient.OfflineDB.Table<User>().Where(p => p.Id == userId).Select(p => p.fk_Person).FirstOrDefault();

            if (personId.HasValue)
            {
                var fullname = _dataClient.OfflineDB.Table<Person>().Where(p => p.Id == personId.Value).Select(p => $"{p.FirstName} {p.LastName}").FirstOrDefault();

                if (!string.IsNullOrEmpty(fullname))
                {
                    return fullname;
                }
            }
            var user = GetUserById(userId);
            var userRes = user?.Results.FirstOrDefault();

            if (userRes == null)
                return string.Empty;

            var webserviceUri = $"/api/person/?Id={userRes.fk_Person}";

            var res = _dataClient.Get<ResponseDTO<Person>>(webserviceUri);

            if (res != null && res.Results.Count > 0)
            {
                var tmpPerson = res.Results[0];
                return $"{tmpPerson.FirstName} {tmpPerson.LastName}";
            }

            return string.Empty;
        }

	    /// <summary>
	    /// Posts the same user as both recorder and subject of an active timer. Returns true only
	    /// when the server returns at least one result.
	    /// </summary>
	    public async Task<bool> SaveMobileSafetyCheckOfficerTimer(int userId)
	    {
		    var response = await _dataClient.CreateAsync<ResponseDTO<MobileSafetyCheckOfficerTimer>>(MobileSafetyCheckUrl,
			    new MobileSafetyCheckOfficerTimer { Recorder = userId, UserId = userId, IsInactive = false});

		    if (response?.Results?.Count > 0)
		    {
			    return true;
		    }

		    return false;

		}

        /// <summary>
        /// Each name part is trimmed and the parts are joined with one space. A null part adds
        /// nothing, but the space is still included.
        /// </summary>
        public string GetUserFullName()
        {
            var person = GetPerson();

            return person != null ? person.FirstName?.Trim() + " " + person.LastName?.Trim() : string.Empty;
        }

		/// <summary>
		/// Asks the media endpoint for User-type items whose parent is the current user and decodes
		/// the first item's base64 data. Returns null when there is no user, no media or blank
		/// data. Decoding or request errors are logged and also give null.
		/// </summary>
		public async Task<ImageSource> GetUserImageAsync()
		{
			try
			{
				var user = GetUser();
				if (user == null)
					return null;

				var webserviceUri = $"/api/digitalmediamanager/?groupid=-1&parentid={user.Id}&isInactive=0&MaxRecordsReturned=-1&itemType={(int)ItemType.User}";

				var res = await _dataClient.GetAsync<ResponseDTO<DigitalMediaManager>>(webserviceUri, false);

				var strContents = res?.Results?.FirstOrDefault()?.DigitalMediaData;

				if (!string.IsNullOrWhiteSpace(strContents))
				{
					var binaryData = Convert.FromBase64String(res?.Results.FirstOrDefault()?.DigitalMediaData);

					// The factory creates a new MemoryStream over the same byte array each time
					// the image source opens it.
					return ImageSource.FromStream(() => new MemoryStream(binaryData));
				}

			}
			catch (Exception ex)
			{
				Logger.Log(ex);
			}
			return null;

		}

        /// <summary>
        /// Sends a GPS fix only when one of these holds: there is no previous fix, the device moved
        /// more than XDistance meters, the accuracy left the ±XAccuracy band, or the Prirotix
        /// resend interval has passed. For example, a 6 m move with last accuracy 12 and new
        /// accuracy 25 is still sent, because 25 exceeds 22.
        /// </summary>
        public async Task<bool> SaveUserPositionAsync(Position position, double accuracy)
        {
            try
            {
                var user = GetUser();
                if (user == null)
                {
                    return false;
                }

                var saveGps = true;

                if (LastKnownPosition != null)
                {
                    var dist = LastKnownPosition.GetDistanceTo(position);

                    saveGps = dist.TotalMeters > XDistance;
                }

                if (LastKnownAccuracy != null)
                {
                    var accLow = LastKnownAccuracy - XAccuracy;
                    var accHigh = LastKnownAccuracy + XAccuracy;

                    // The accuracy test is ORed with the distance test, so either change alone is
                    // enough to send.
                    saveGps = (saveGps || accuracy < accLow || accuracy > accHigh);
                }

                var loginData = GetMobileLogin();
                // With no stored login row, the server is told geo mapping is on and Prirotix
                // mapping is off.
                var hasGeoMapping = loginData?.HasGeoMapping ?? true;
                var hasPrirotixGeoMapping = loginData?.HasPrirotixGeoMapping ?? false;

                // With Prirotix geo mapping, a fix is also sent once more than 10 minutes have
                // passed since the last send. This only applies after a first send, while the date
                // is still DateTime.MinValue it is skipped, so a stationary device still reports
                // periodically.
                if (hasPrirotixGeoMapping && LastGPSPositionSentDate != DateTime.MinValue)
                {
                    // Uses local time both when recording the send and when comparing.
                    if (LastGPSPositionSentDate.AddMinutes(10) < DateTime.Now)
                    {
                        saveGps = true;
                    }
                }

                if (!saveGps)
                {
                    return false;
                }

                // The baseline is updated before the request, so the next fix is compared with
                // this one even if the request fails.
                LastKnownPosition = position;
                LastKnownAccuracy = accuracy;

                var geoLocationRequest = new GeoLocationRequest
                {
                    GeoLocation = new GeoLocation()
                    {
                        Recorder = user.Id,
                        Position = new GeoPosition
                        {
                            Latitude = position.Latitude,
                            Longitude = position.Longitude,
                            Promixity = accuracy
                        }
                    },
                    HasGeoMapping = hasGeoMapping,
                    HasPrirotixGeoMapping = hasPrirotixGeoMapping
                };

                var response = await _dataClient.CreateAsync<ResponseDTO<GeoLocation>>($"/api/User/{user.Id}/GeoLocation/", geoLocationRequest);
                // Recorded once the request returns, whatever its result. An exception skips this
                // line, so the previous send time is kept.
                LastGPSPositionSentDate = DateTime.Now;
                if (response?.Results?.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return false;
        }

        /// <summary>
        /// UserId is set only when known, so a device can be registered before anyone signs in.
        /// Returns true when the server returns at least one result, and false on any exception.
        /// </summary>
        public async Task<bool> SaveUserMobileDeviceAsync(string deviceId, string firebaseToken, int? userId)
        {
            try
            {
                var userMobileDevice = new UserMobileDevice
                {
                    DeviceId = deviceId,
                    FirebaseToken = firebaseToken
                };

                if (userId != null)
                {
                    userMobileDevice.UserId = userId.Value;
                }

                var response = await _dataClient.CreateAsync<ResponseDTO<UserMobileDevice>>("/api/UserMobileDevice/", userMobileDevice);

                return response?.Results?.Count > 0;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs on each token-update message and blocks until the registration finishes. The user
        /// Id is null when no current user is stored.
        /// </summary>
        private void HandleFirebaseTokenUpdated(IApplicationSettings applicationSettings)
        {
            var user = GetUser();

            SaveUserMobileDeviceAsync(applicationSettings.DeviceId, applicationSettings.FirebaseRegistrationToken, user?.Id)
                .Wait();
        }

		#region IDisposable Support
        /// <summary>
        /// Makes Dispose idempotent, so the unsubscribe runs at most once.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
					_messagingCenter.Unsubscribe<IApplicationSettings>(this, "FirebaseTokenUpdated");
                }

                disposedValue = true;
            }
        }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		/// <summary>
		/// Creates the table if needed, then returns its first row, or null when the table is
		/// empty.
		/// </summary>
		public AuthorizationInfoModel GetCurrentAuthorizationInfo()
		{
			_dataClient.OfflineDB.CreateTable<AuthorizationInfoModel>();
			return _dataClient.OfflineDB.Table<AuthorizationInfoModel>().FirstOrDefault();
		}

		/// <summary>
		/// Dropping and recreating the table leaves exactly one authorization row, so
		/// GetCurrentAuthorizationInfo returns this one.
		/// </summary>
		public void ProcessMelberelLoginResponse(AuthorizationInfoModel authInfo)
		{
			_dataClient.OfflineDB.DropTable<AuthorizationInfoModel>();
			_dataClient.OfflineDB.CreateTable<AuthorizationInfoModel>();
			_dataClient.OfflineDB.Insert(authInfo);
		}

		/// <summary>
		/// Posts with no body. On an exception it returns a response whose only content is the
		/// error message in ResponseStatus, so Results is null and callers must check the status.
		/// </summary>
		public async Task<ResponseDTO<MobileLogin>> StartMobileSessionAsync()
		{
			try
			{
				return await _dataClient.CreateAsync<ResponseDTO<MobileLogin>>("/api/MobileLogin/StartSession", null);
			}
			catch (Exception ex)
			{
				Logger.Log(ex);
				return new ResponseDTO<MobileLogin>
				{
					ResponseStatus = new ResponseStatus
					{
						Message = ex.Message
					}
				};
			}
		}
	}
}
