/*
 * Abstract base for the app's page models. It adds lazily resolved data services, a
 * save-permission check, dictionary-backed autocomplete loading, required-field validators and a
 * repeating safety check. Services come from static factory delegates and are cached per instance
 * on first use, while three system settings are read once through Lazy values.
 * StartSafetyCheckTimer saves to the server and then starts a 20-second timer. Its DoSafetyCheck
 * tick opens a modal SafetyTimerPageModel once the configured interval has passed, and a safe
 * answer saved to the server restarts the interval.
 */
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Common.Enums;
using TELRETIA.Core.Authorization;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.Util;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using CoreDI = Common.Mobile.Core.Utilities.DI;


namespace TalroNor.Mobile.Forms.Base
{
    public abstract class TalroNorBasePageModel : BasePageModel
    {
        /// <summary>
        /// Static and shared by every instance. StartSafetyCheckTimer sets it before the first
        /// tick, a safe answer saved to the server resets it, and DoSafetyCheck measures elapsed
        /// minutes from it.
        /// </summary>
        public static DateTime LastSafetyCheckDateTime { get; set; }

        /// <summary>
        /// Static factories that default to the DI container. The navigation, permission,
        /// field-definition and dictionary factories are called only while an instance's cached
        /// field is null, so replacing one later leaves existing instances as they are.
        /// SystemSettingsDataFactory is called only from the Lazy settings below.
        /// </summary>
        public static Func<ITalroNorRootNavigation> TalroNorRootNavigationFactory { get; set; } = CoreDI.Get<ITalroNorRootNavigation>;
        public static Func<IUserPermissionData> UserPermissionDataFactory { get; set; } = CoreDI.Get<IUserPermissionData>;
        public static Func<ISystemSettingsData> SystemSettingsDataFactory { get; set; } = CoreDI.Get<ISystemSettingsData>;
        public static Func<IFieldDefFieldData> FieldDefFieldFactory { get; set; } = CoreDI.Get<IFieldDefFieldData>;
        public static Func<IDictionaryData> DictionaryDataFactory { get; set; } = CoreDI.Get<IDictionaryData>;

        /// <summary>
        /// Static flag shared across instances. It is set before the safety page is built and
        /// cleared only after a safe answer; while it is set, a due tick skips opening another
        /// page.
        /// </summary>
        public static bool IsSafetyCheckPageOpen { get; set; } = false;

        private IFieldDefFieldData _fieldDefFieldData;
        private IDictionaryData _dictionaryData;
        private IUserPermissionData _userPermissionData;

        /// <summary>
        /// Read once on first Value and then cached for the process, so later changes to the
        /// setting are not seen. Missing or unparsable text gives true; bool.TryParse ignores case,
        /// so "False" gives false while "no" falls back to true.
        /// </summary>
        public static Lazy<bool> IsSlowConnectionCheckEnabled { get; private set; } = new Lazy<bool>(() =>
        {
            var result = SystemSettingsDataFactory().GetIndividualSystemSetting(data: "MobileEnableSlowConnectionCheck");
            if (result != null && bool.TryParse(result.Data, out bool isEnabled))
            {
                return isEnabled;
            }
            return true;
        });

        /// <summary>
        /// Same one-time read as above, but the fallback is false, so the safety check stays off
        /// unless the setting parses as true.
        /// </summary>
        public static Lazy<bool> IsSafetyCheckEnabled { get; private set; } = new Lazy<bool>(() => 
        {
            var result = SystemSettingsDataFactory().GetIndividualSystemSetting(data: "MobileEnableSafetyCheck");
            if (result != null && bool.TryParse(result.Data, out bool isEnabled))
            {
                return isEnabled;
            }
            return false;
        });

        /// <summary>
        /// Minutes between safety prompts, read once: "30" gives 30, and a missing or non-integer
        /// value gives 15.
        /// </summary>
        public static Lazy<int> MaxSafetyCheckMinutes { get; private set; } = new Lazy<int>(() => 
        {
            var result = SystemSettingsDataFactory().GetIndividualSystemSetting(data: "MobileSafetyCheckIntervalMinutes");
            if (result != null && int.TryParse(result.Data, out int minutesResult))
            {
                return minutesResult;
            }
            return 15;
        });



        /// <summary>
        /// These read through to ZenmerelMobileSession on every access instead of caching, so they
        /// follow the session's current login.
        /// </summary>
        protected int CurrentUserId => ZenmerelMobileSession.CurrentUserId;

        protected User CurrentUser => ZenmerelMobileSession.LoggedInUser;
        protected MobileLogin LoginData => ZenmerelMobileSession.LoginData;

        private ITalroNorRootNavigation _talroNorRootNavigation;

        /// <summary>
        /// Resolved from the factory on first access and kept for this instance; the three service
        /// properties below follow the same pattern.
        /// </summary>
        protected ITalroNorRootNavigation TalroNorRootNavigation
        {
            get 
            {
                if (_talroNorRootNavigation == null)
                {
                    _talroNorRootNavigation = TalroNorRootNavigationFactory();
                }
                return _talroNorRootNavigation;
            }
        }

        protected IFieldDefFieldData FieldDefFieldData
        {
            get
            {
                if (_fieldDefFieldData == null)
                {
                    _fieldDefFieldData = FieldDefFieldFactory();
                }
                return _fieldDefFieldData;
            }
        }

        protected IDictionaryData DictionaryData
        {
            get
            {
                if (_dictionaryData == null)
                {
                    _dictionaryData = DictionaryDataFactory();
                }
                return _dictionaryData;
            }
        }

        protected IUserPermissionData UserPermissionData
        {
            get
            {
                if (_userPermissionData == null)
                {
                    _userPermissionData = UserPermissionDataFactory();
                }
                return _userPermissionData;
            }
        }

        #region Tab Behavior 

        /// <summary>
        /// Method to Check if current user can save on any of the ReportEntry Tabs Models.
        /// The rules are:
        /// -The creator of the report can edit if they have creator or writer permission in the report's group.
        /// -For all other users it will check:
        ///     -If the user has a role granted in the report's group.
        /// </summary>
        /// <param name="currentUser">Logged in user.</param>
        /// <param name="recorderId">Id of the user that created the report.</param>
        /// <param name="groupId">Group Id of the report.</param>
        /// <param name="moduleType">Zenmerel Module type.</param>
        /// <returns>True if user can save, false otherwise.</returns>
        public bool CheckIfUserCanSave(User currentUser, int recorderId, int groupId, ZenmerelModuleType moduleType)
        {
            // currentUser must not be null, since its Id is read first. Worked case: when user 7
            // saves a report recorded by user 7, a creator or writer permission for that group and
            // module is needed, and a null permission refuses. When user 8 saves the same report,
            // only the Administrator or Supervisor role in the group counts, and moduleType is not
            // used.
            if (recorderId == currentUser.Id)
            {
                var permission = GetUserPermissions(groupId, moduleType);

                if (permission == null || !(permission.IsCreator || permission.IsWriter))
                {
                    return false;
                }
            }
            else
            {
                var hasRoles = UserPermissionData.UserIsGrantedRoleInGroup(RoleType.Administrator, groupId)
                    || UserPermissionData.UserIsGrantedRoleInGroup(RoleType.Supervisor, groupId);

                if (!hasRoles)
                {
                    return false;
                }
            }

            return true;
        }

        private Permission GetUserPermissions(int groupId, ZenmerelModuleType moduleType)
        {
            var permission = UserPermissionData.GetUserRolePermission(moduleType, groupId);

            return permission;
        }

        #endregion

        #region Dictionary Lists

        /// <summary>
        /// Loads an Autoc omplete Control with the list of active values from the specifed Dictionary.
        /// </summary>
        /// <param name="autoCompleteSourceList"><see cref="ObservableRangeCollection{AutoCompleteObject}"/> object.</param>
        /// <param name="dictionaryName">Dictionary Name.</param>
        /// <param name="groupId">Id of the group for filtering the data.</param>
        public void LoadAutoCompleteListValues(ObservableRangeCollection<AutoCompleteObject> autoCompleteSourceList, string dictionaryName, int groupId = -1)
        {
            // Clearing first makes repeated calls replace the list instead of appending
            // duplicates.
            if (autoCompleteSourceList.Count > 0)
                autoCompleteSourceList.Clear();

            // Each cache row becomes an item with its Value as text and its Id, sorted by text
            // with the default string comparer; groupId, including the default -1, is passed
            // through unchanged.
            autoCompleteSourceList.AddRange(DictionaryData.GetDictionariesCache(groupId, dictionaryName).Select(g => new AutoCompleteObject(g.Value, g.Id)).OrderBy(x => x.AutoCompleteObjectText).ToList());
        }

        /// <summary>
        /// Returns an initialized <see cref="AutoCompleteObject"/> object based on the provided Id.
        /// </summary>
        /// <param name="dictionaryId">Dictionary field Id.</param>
        /// <param name="dictionaryName">Dictionary Name.</param>
        /// <returns>Initialized <see cref="AutoCompleteObject"/> object.</returns>
        public AutoCompleteObject GetFromDictionary(int? dictionaryId, string dictionaryName)
        {
            // A null id and an id with no cached row in the named dictionary both give
            // AutoCompleteObject.Default.
            if (dictionaryId.HasValue)
            {
                var dictionary = DictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(dictionaryId.Value, dictionaryName);

                if (dictionary != null)
                {
                    return new AutoCompleteObject(dictionary.Value, dictionaryId.Value);
                }
            }
            return AutoCompleteObject.Default;
        }

        public int GetDictionaryIdFromPartialText(string dictionaryItemPartialText, string dictionaryName, bool includeInactive = false)
        {
            return DictionaryData.GetDictionaryIdFromPartialText(dictionaryItemPartialText, dictionaryName, includeInactive);
        }

        #endregion

        /// <summary>
        /// Goes to Settings Page Model.
        /// </summary>
        protected async Task GoToSettings()
        {
            await TalroNorRootNavigation.GoToSettings();
        }

        /// <summary>
        /// Unload Page of Prirotix.
        /// </summary>
        protected async Task UnloadPrirotixPage()
        {
            await TalroNorRootNavigation.UnloadPrirotixPage();
        }

        /// <summary>
        /// Goes to alert button configuration setup page
        /// </summary>
        protected async Task GoToAlertButtonSetup()
        {
            await TalroNorRootNavigation.GoToAlertButtonSetup();
        }

        /// <summary>
        /// Overrides the base upload route so it goes through the TalroNor root navigation.
        /// </summary>
        protected override async Task GoToUploads()
        {
            await TalroNorRootNavigation.GoToUploads();
        }

        /// <summary>
        /// Request the location permissions for the current task required for guard tour plugin for Gps.
        /// </summary>
        /// <returns>The result of the permission request.</returns>
        protected async Task<bool> RequestGuardTourGpsPermission()
        {
            // The alert is shown only on denial and is awaited, so false is returned after the
            // alert task completes.
            var hasPermission = await RequestLocationWhenInUsePermission();

            if (!hasPermission)
            {
                await DisplayAlert(
                   NotificationResources.PermissionRequired,
                   "This tour has either geo-locations or proximity beacons configured. Location services will need to be allowed in order to access this tour.",
                   "OK");
            }

            return hasPermission;
        }

        #region Validations

        /// <summary>
        /// Every validator below has one shape. The check runs only when CanValidateField accepts
        /// the definition; on failure the field Name is appended as a line to errorMessage and
        /// false is returned; otherwise, including when validation is skipped, true is returned.
        /// </summary>
        protected bool ValidateText(StringBuilder errorMessage, MobileFieldConfig fieldDef, string value)
        {
            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        protected bool ValidateDateOfBirth(StringBuilder errorMessage, MobileFieldConfig fieldDef, DateTime value)
        {
            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                // Only the date part is compared: a birth date of today or later fails, while
                // yesterday passes whatever its time.
                if (value.Date >= DateTime.Today)
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        protected bool ValidateAutoCompleteObject(StringBuilder errorMessage, MobileFieldConfig fieldDef, AutoCompleteObject value)
        {
            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                // A null object or an id of 0 or below fails.
                if (value == null || value.AutoCompleteObjectId < 1)
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        protected bool ValidateNumber(StringBuilder errorMessage, MobileFieldConfig fieldDef, decimal? value)
        {
            // Worked case: null fails, 0.5 fails because it is below min, and 1 passes.
            int min = 1;

            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                if (!value.HasValue || value < min)
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        protected bool ValidateId(StringBuilder errorMessage, MobileFieldConfig fieldDef, int? id)
        {
            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                if (!id.HasValue || id < 1)
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        protected bool ValidateDateTime(StringBuilder errorMessage, MobileFieldConfig fieldDef, DateTime? value)
        {
            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                // DateTime.MinValue is treated like null, as an unset value.
                if (!value.HasValue || value == DateTime.MinValue)
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the Source of Collection and its Content, The Source of Collection Must not be null and also have atleast 1 Content, the Content must not be empty.
        /// </summary>
        /// <param name="errorMessage">The StringBuilder Error Message that Contains the Collection of Validation Error Message.</param>
        /// <param name="fieldDef">The Field Definition of the Current Field.</param>
        /// <param name="collection">The Source of Collection to Validate.</param>
        /// <param name="value">The Actual Value of the Field.</param>
        /// <returns>True if Collection Source is not NULL and has atleast 1 content, False Otherwise.</returns>
        protected bool ValidateCollectionText (StringBuilder errorMessage, MobileFieldConfig fieldDef, IEnumerable collection, string value)
        {
            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                // OfType<object> skips null elements, so a collection holding only nulls counts as
                // empty; a non-empty collection still fails if value is blank.
                if (collection == null || !(collection.OfType<object>().Any()) || string.IsNullOrWhiteSpace(value))
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        protected bool ValidateCustom(StringBuilder errorMessage, MobileFieldConfig fieldDef, Func<bool> isValidRule)
        {
            if (FieldDefFieldData.CanValidateField(fieldDef))
            {
                // The rule runs only when the field is validatable, so any work inside it is
                // skipped otherwise.
                if (!isValidRule())
                {
                    errorMessage.AppendLine(fieldDef.Name);

                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Safety Timer

        /// <summary>
        /// Only clears the session flag. DoSafetyCheck returns that flag on its next tick, and
        /// StartSafetyCheckTimer can then start a new chain.
        /// </summary>
        public void StopSafetyCheckTimer()
        {
            ZenmerelMobileSession.KeepSafetyCheckTimerGoing = false;
        }

        public void StartSafetyCheckTimer()
        {
            // The flag is set before the asynchronous server save, so a second call made while
            // that save is pending returns here instead of starting another timer.
            if (ZenmerelMobileSession.KeepSafetyCheckTimerGoing)
                return;

            ZenmerelMobileSession.KeepSafetyCheckTimerGoing = true;

            // The timer only starts if the server save reports success; otherwise the flag is
            // cleared, so a later start call can try again.
            ZenmerelMobileSession.IsSafetyCheckSavedToServer().ContinueWith(t =>
            {
                // Status is checked first so Result is read only from a completed task; faulted
                // and cancelled saves both clear the flag, and only a fault is logged.
                if (t.Status != TaskStatus.RanToCompletion || !t.Result)
                {
                    if (t.IsFaulted)
                        Console.WriteLine($"SAFETYCHECK: {t.Exception}");

                    ZenmerelMobileSession.KeepSafetyCheckTimerGoing = false;
                }
                else
                {
                    // Resetting here makes the first prompt wait a full interval; the 20-second
                    // period only sets how often the elapsed time is checked.
                    LastSafetyCheckDateTime = DateTime.Now;
                    DeviceManagerFactory().StartTimer(TimeSpan.FromSeconds(20), DoSafetyCheck);
                }
            });
        }

        /// <summary>
        /// Worked case with the default 15 minutes: a tick at 14 min 40 s after the last check is
        /// ignored. The tick at 15 min opens the page if the app is in the foreground and no safety
        /// page is open. While the app is in the background, every tick is ignored.
        /// </summary>
        private bool DoSafetyCheck()
        {
            Console.WriteLine("SAFETYCHECK: Entering SafetyCheck Timer");

            if (DateTime.Now.Subtract(LastSafetyCheckDateTime).TotalMinutes >= MaxSafetyCheckMinutes.Value && !App.IsAppInBackground)
            {
                Console.WriteLine("SAFETYCHECK: Executing SafetyCheck Timer");

                if (IsSafetyCheckPageOpen)
                {
                    Console.WriteLine("SAFETYCHECK: SafetyCheck Timer page is open, ignoring...");

                    return ZenmerelMobileSession.KeepSafetyCheckTimerGoing;
                }

                // [2019/02/25] Analytics for Safety Check
                Analytics.TrackEvent("Mobile Safety Check");

                IsSafetyCheckPageOpen = true;

                // Resolved with this page model as the second argument and cast to NavigationPage;
                // the SafetyTimerPageModel is then read from the root page's BindingContext.
                var safetyTimerPage = (NavigationPage)PageResolverFactory()
                    .ResolveNavigationPageModel<SafetyTimerPageModel>(null, this);

                var localNotification = Common.Mobile.Core.Utilities.DI.Get<Common.Mobile.Core.Interfaces.ILocalNotification>();

                var pageModel = (SafetyTimerPageModel)safetyTimerPage.RootPage.BindingContext;

                // Attached before the page is pushed. On a safe answer it saves to the server,
                // moves LastSafetyCheckDateTime only if that save succeeds, and clears the open
                // flag either way. After a failed save the elapsed time is still over the limit,
                // so the next foreground tick opens the page again.
                pageModel.Result.ContinueWith(async t => 
                {
                    // An answer that is not safe leaves the open flag set, so later due ticks keep
                    // taking the early return above.
                    if (t.Result.IsSafe)
                    {
                        var submittedSuccessfully = await ZenmerelMobileSession.IsSafetyCheckSavedToServer();

                        if (submittedSuccessfully)
                        {
                            LastSafetyCheckDateTime = DateTime.Now;
                        }

                        IsSafetyCheckPageOpen = false;
                    }
                });

                // Sound, vibration and the modal push run inside RunOnUiThread; PushModalPageAsync
                // is not awaited, so the log line below does not wait for the page.
                RunOnUiThread(() => 
                {
                    localNotification.SoundAndVibrate(soundAlways: true, vibrateAlways: true);

                    RootNavigation.PushModalPageAsync(
                        safetyTimerPage
                    );
                });
                
                Console.WriteLine("SAFETYCHECK: Opening SafetyCheck Timer page");
            }
            else
            {
                Console.WriteLine("SAFETYCHECK: SafetyCheck Timer is inside the safe interval, ignoring...");
            }
            // Every path returns the session flag, so a false set by StopSafetyCheckTimer reaches
            // the timer on its next tick.
            return ZenmerelMobileSession.KeepSafetyCheckTimerGoing;
        }

        #endregion
    }
}
