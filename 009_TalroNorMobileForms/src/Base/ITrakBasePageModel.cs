/*
 * Provides the base page model for iTrak screens. It holds static, replaceable factories for
 * navigation, user data and permission data, which default to DI lookups. Each permission check
 * maps a module type or person type to a permission name and asks the permission source whether
 * the user holds it for a property and department. Edit and view checks try the facility-level
 * permission first and fall back to the "own" variant only when the record's recorder is the
 * current user. It also turns sync exceptions into alerts, naming who holds the lock on a
 * concurrency error, and decides whether daily log media is copied into an incident record.
 */
using System;
using System.Threading.Tasks;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using Common.Mobile.Core.Utilities;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using Common.Mobile.Resources;

namespace TalroNor.Mobile.Forms.Base
{
    public abstract class ITrakBasePageModel : BasePageModel
    {
        /// <summary>
        /// Static and settable, so replacing a factory changes it for every instance of every
        /// derived page model.
        /// </summary>
        public static Func<IItrakRootNavigation> ITrakNavigationFactory { get; set; } = DI.Get<IItrakRootNavigation>;

        public static Func<IUserPermissionData> UserPermissionDataFactory { get; set; } = DI.Get<IUserPermissionData>;

        public static Func<IUserData> UserDataFactory { get; set; } = DI.Get<IUserData>;

        /// <summary>
        /// Resolved through the factory on every access rather than cached.
        /// </summary>
        protected ITrakUser CurrentUser => UserDataFactory().GetUser();

        public string BaseUrl
        {
            get
            {
                // Settings are reloaded on every read, so a changed URL is seen without restarting
                // the page.
                ApplicationSettings.Load();
                return ApplicationSettings.ITrakUrl;
            }
        }

        IItrakRootNavigation _itrakRootNavigation;

        /// <summary>
        /// Resolved lazily through the factory on first use and then reused for the life of this
        /// instance.
        /// </summary>
        protected IItrakRootNavigation ITrakRootNavigation
        {                
            get
            {
                if (_itrakRootNavigation == null)
                {
                    _itrakRootNavigation = ITrakNavigationFactory();
                }
                return _itrakRootNavigation;

            }
        }

        /// <summary>
        /// For a closed report only the EditAfterClose permission decides, and ownership is not
        /// considered; any module other than DailyLog uses the IncidentFile variant. Example: an
        /// open DailyLog where the user lacks Edit_DailyLog but recorded the entry is then checked
        /// against EditOwn_DailyLog.
        /// </summary>
        public bool CheckIfUserCanSave(string recorderUsername, Guid propertyId, Guid departmentId, ITrakModuleType moduleType, bool closedReport = false)
        {
            var permission = string.Empty;

            var permissionDataSource = UserPermissionDataFactory();

            if (closedReport)
            {
                permission = moduleType == ITrakModuleType.DailyLog ? "EditAfterClose_DailyLog" : "EditAfterClose_IncidentFile";

                return permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);
            }

            switch (moduleType)
            {
                case ITrakModuleType.DailyLog:
                    permission = "Edit_DailyLog";
                    break;
                case ITrakModuleType.IncidentFile:
                    permission = "Edit_IncidentFile";
                    break;
                case ITrakModuleType.IncidentFileNarrative:
                    permission = "DetailedReport_Notes_Edit";
                    break;
            }

            var hasPermission = permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);

            //Check Own is not required if already has feacility level permission
            if (hasPermission)
                return true;

            // The recorder name is compared with ordinal, case-sensitive string equality.
            if (recorderUsername == CurrentUser.UserName)
            {
                switch (moduleType)
                {
                    case ITrakModuleType.DailyLog:
                        permission = "EditOwn_DailyLog";
                        break;
                    case ITrakModuleType.IncidentFile:
                        permission = "EditOwn_IncidentFile";
                        break;
                    case ITrakModuleType.IncidentFileNarrative:
                        permission = "DetailedReport_Notes_EditMyOwn";
                        break;
                }
                return permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);
            }

            return false;
        }

        /// <summary>
        /// Person records have no "own" fallback, and propertyId is nullable here, unlike the
        /// module-based check.
        /// </summary>
        public bool CheckIfUserCanSave(Guid? propertyId, Guid departmentId, PersonType personType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = string.Empty;

            switch (personType)
            {
                case PersonType.Personnel:
                    permission = "Edit_PersonnelRecords";
                    break;
                case PersonType.Subject:
                    permission = "Edit_SubjectRecords";
                    break;
                case PersonType.GenericParticipant:
                    permission = "Edit_GenericParticipants";
                    break;
            }

            return permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);
        }

        /// <summary>
        /// Narratives share the incident file's view permission at both the facility and the own
        /// level.
        /// </summary>
        public bool CheckIfUserCanRead(string recorderUsername, Guid propertyId, Guid departmentId, ITrakModuleType moduleType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = string.Empty;

            switch (moduleType)
            {
                case ITrakModuleType.DailyLog:
                    permission = "View_DailyLog";
                    break;
                case ITrakModuleType.IncidentFile:
                    permission = "View_IncidentFile";
                    break;
                case ITrakModuleType.IncidentFileNarrative:
                    permission = "View_IncidentFile";
                    break;
            }
            var hasPermission = permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);

            //Check My Own is not required if already has feacility level permission
            if (hasPermission)
                return true;

            if (recorderUsername == CurrentUser.UserName)
            {
                switch (moduleType)
                {
                    case ITrakModuleType.DailyLog:
                        permission = "ViewMyOwn_DailyLog";
                        break;
                    case ITrakModuleType.IncidentFile:
                        permission = "ViewMyOwn_IncidentFile";
                        break;
                    case ITrakModuleType.IncidentFileNarrative:
                        permission = "ViewMyOwn_IncidentFile";
                        break;
                }

                return permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);
            }

            return false;
        }

        public bool CheckIfUserCanRead(Guid propertyId, Guid departmentId, PersonType personType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = string.Empty;

            switch (personType)
            {
                case PersonType.GenericParticipant:
                    permission = "View_GenericParticipants";
                    break;
                case PersonType.Personnel:
                    permission = "View_PersonnelRecords";
                    break;
                case PersonType.Subject:
                    permission = "View_SubjectRecords";
                    break;
            }

            return permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);
        }

        /// <summary>
        /// Every module other than DailyLog is checked against the incident file close permission.
        /// </summary>
        public bool CheckIfUserCanMarkAsClosed(Guid propertyId, Guid departmentId, ITrakModuleType moduleType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = moduleType == ITrakModuleType.DailyLog ? "Close_DailyLog" : "Close_IncidentFile";

            var hasPermission = permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);

            return hasPermission;
        }

        public bool CheckIfUserCanCreate(Guid propertyId, Guid departmentId, ITrakModuleType moduleType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = string.Empty;

            switch (moduleType)
            {
                case ITrakModuleType.DailyLog:
                    permission = "Create_DailyLog";
                    break;
                case ITrakModuleType.IncidentFile:
                    permission = "Create_IncidentFile";
                    break;
                case ITrakModuleType.IncidentFileNarrative:
                    permission = "DetailedReport_Notes_Create";
                    break;
            }

            var hasPermission = false;

            // Module types without a mapped name return false without querying the permission
            // source.
            if (!string.IsNullOrEmpty(permission))
                hasPermission = permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);

            return hasPermission;
        }

        /// <summary>
        /// Subjects map to a property-level create permission, while the other person types use a
        /// general create permission.
        /// </summary>
        public bool CheckIfUserCanCreate(Guid? propertyId, Guid departmentId, PersonType personType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = string.Empty;

            switch (personType)
            {
                case PersonType.GenericParticipant:
                    permission = "Create_GenericParticipants";
                    break;
                case PersonType.Personnel:
                    permission = "Create_PersonnelRecords";
                    break;
                case PersonType.Subject:
                    permission = "CreateAtProperty_SubjectRecords";
                    break;
            }

            return permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);
        }

        public bool CheckIfUserCanMakeGlobal(Guid? propertyId, Guid departmentId, PersonType personType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = string.Empty;

            switch (personType)
            {
                case PersonType.GenericParticipant:
                    permission = "MakeGlobal_GenericParticipants";
                    break;
                case PersonType.Personnel:
                    permission = "MakeGlobal_PersonnelRecords";
                    break;
                case PersonType.Subject:
                    permission = "MakeGlobal_SubjectRecords";
                    break;
            }

            return permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);
        }

        /// <summary>
        /// Only narratives have a delete permission mapped; every other module type returns false.
        /// </summary>
        public bool CheckIfUserCanDelete(Guid propertyId, Guid departmentId, ITrakModuleType moduleType)
        {
            var permissionDataSource = UserPermissionDataFactory();
            var permission = string.Empty;
            
            switch (moduleType)
            {
                case ITrakModuleType.IncidentFileNarrative:
                    permission = "DetailedReport_Notes_Delete";
                    break;
            }

            var hasPermission = false;

            if (!string.IsNullOrEmpty(permission))
                hasPermission = permissionDataSource.HasSpecificPermission(permission, propertyId, departmentId);

            return hasPermission;
        }

        public override void ProcessSyncException(Exception ex)
        {
            // The original exception is logged wrapped as the inner exception before any user
            // message is built.
            Logger.Log(new Exception("Error syncing data: ", ex));

            string exceptionMessage = "Error syncing data: Data Loss may occur " + ex.Message;

            if (ex is DataSyncException dataSyncException)
            {
                if (dataSyncException.Details is DataSyncError dataSyncError)
                {
                    // Server-side detail is appended only when the exception carries a
                    // DataSyncError.
                    exceptionMessage += $" - {dataSyncError.ExceptionMessage}";
                }

                if (dataSyncException.Type == DataSyncExceptionType.Concurrency)
                {
                    // The lock owner is read from the exception's own message: "Row locked by the
                    // user: U1 on the computer: PC1" yields "U1". The whole message is then
                    // replaced, dropping the detail appended above.
                    string deviceUser = GetBetweenText(ex.Message, "locked by the user: ", " on the computer:");
                    exceptionMessage = $"Unable to sync data.\r\nThe record is locked by {deviceUser}. Try again later.";
                }
            }

            AlertNotification(NotificationResources.ErrorTitle, exceptionMessage);
        }

        /// <summary>
        /// Returns the text between the first occurrence of strStart and the next strEnd after it,
        /// or "" if either marker is absent. Example: "a[b]c" with "[" and "]" gives start 2, end
        /// 3, result "b".
        /// </summary>
        public string GetBetweenText(string strSource, string strStart, string strEnd)
        {
            if (strSource.Contains(strStart) && strSource.Contains(strEnd))
            {
                var startStartIndex = strSource.IndexOf(strStart, 0) + strStart.Length;
                var endStartIndex = strSource.IndexOf(strEnd, startStartIndex);
                return strSource.Substring(startStartIndex, endStartIndex - startStartIndex);
            }

            return "";
        }

        /// <summary>
        /// Routes the shared uploads navigation through the iTrak root navigation.
        /// </summary>
        protected override async Task GoToUploads()
        {
            await ITrakRootNavigation.GoToUploads();
        }

        /// <summary>
        /// True only when the daily log has at least one media item and the option is "Always Copy
        /// Media", or is exactly "Promt User" and the user confirms. The confirmation dialog
        /// appears only in the prompt case, and any other option value gives false.
        /// </summary>
        protected async Task<bool> GetCopyMediaOption(IDailyLogData dailyLogData, string copyMediaOption, string dailyLogId)
        {
            var dailyLogMedia = dailyLogData.GetDailyLogDigitalMedia(dailyLogId);

            return (dailyLogMedia.Count > 0)
                && (copyMediaOption == "Always Copy Media" || (copyMediaOption == "Promt User" && await DisplayConfirmation("Copy Daily Log Media", "Do you want to copy the associated media into the incident record?", "Yes", "No")));
        }
    }
}
