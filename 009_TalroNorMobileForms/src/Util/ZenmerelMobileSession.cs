using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TalroNor.Mobile.Forms.Util
{
    /// <summary>
    /// The signed-in officer's session, shared by every screen: the user and login data, the
    /// date formats and the safety-check timer flag. The login sets it and a logout clears it.
    /// </summary>
    public static class ZenmerelMobileSession
    {
        private static MobileLogin _loginData;

        public static User LoggedInUser { get; set; }

        public static int CurrentUserId => LoggedInUser?.Id ?? 0;

        public static string UserName => LoggedInUser?.User1;

        /// <summary>
        /// The login response the login stored in the offline database, read once and kept;
        /// setting null makes the next read take the newest stored login.
        /// </summary>
        public static MobileLogin LoginData
        {
            get
            {
                if (_loginData == null && DI.TryGet(out IUserData userData))
                {
                    _loginData = userData.GetMobileLogin();
                }

                return _loginData;
            }
            set => _loginData = value;
        }

        public static string CompanyName => LoginData?.licenseCompanyName;

        public static Group CurrentGroup { get; set; }

        public static bool IsItrakUser { get; set; }

        public static string ITrakUserDateFormat { get; set; }

        public static string ITrakUserTimeFormat { get; set; }

        /// <summary>
        /// Date and time format of each group; -1 holds the format used outside any group.
        /// </summary>
        public static Dictionary<int, string> GroupDateTimeFormatDict { get; set; }

        /// <summary>
        /// True when the format outside any group shows military (24-hour) time.
        /// </summary>
        public static bool IsTime24H => GroupDateTimeFormatDict != null
                                        && GroupDateTimeFormatDict.TryGetValue(-1, out var format)
                                        && format?.Contains("HH") == true;

        public static bool GuardTourAllowDuplicateCheckpoints { get; set; }

        public static bool KeepSafetyCheckTimerGoing { get; set; }

        /// <summary>
        /// Records the officer's safety check on the server; false when it was not saved.
        /// </summary>
        public static async Task<bool> IsSafetyCheckSavedToServer()
        {
            try
            {
                return DI.TryGet(out IUserData userData) && await userData.SaveMobileSafetyCheckOfficerTimer(CurrentUserId);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Ends the session after a logout; in offline mode the session stays, so the officer
        /// goes on offline.
        /// </summary>
        public static void ClearMobileSessionUserInfoIfOnlineMode()
        {
            if (DI.TryGet(out IOfflineManager offlineManager) && offlineManager.IsOfflineMode)
                return;

            LoggedInUser = null;
            LoginData = null;
            CurrentGroup = null;
            IsItrakUser = false;
            ITrakUserDateFormat = null;
            ITrakUserTimeFormat = null;
            GroupDateTimeFormatDict = null;
            GuardTourAllowDuplicateCheckpoints = false;
            KeepSafetyCheckTimerGoing = false;
        }
    }
}
