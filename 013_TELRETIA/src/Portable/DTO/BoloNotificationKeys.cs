/*
 * Holds string constants used as keys for the fields of a bolo notification payload: type, action,
 * report, group, user, dates and version. Being const, each value is compiled into the code that
 * uses it, so changing a key also means rebuilding that code.
 */
using TELRETIA.Portable.DTO.DTO.Bolo;

namespace TELRETIA.Portable.DTO
{
    public static class BoloNotificationKeys
    {
        public const string BOLOTYPEID_KEY = "boloTypeId";

        public const string BOLOTYPE_KEY = "boloType";

        public const string ACTIONTAKEN_KEY = "actionTaken";

        public const string ACTIONPLAN_KEY = "actionPlan";

        public const string GENERATEDASRESULTOF_KEY = "generatedAsResultOf";

        /// <summary>
        /// The report group keys are plain "groupId" and "groupName" with no report prefix.
        /// "groupId" and "userId" are also key values in DispatchNotificationKeys.
        /// </summary>
        public const string REPORTGROUPID_KEY = "groupId";

        public const string REPORTGROUPNAME_KEY = "groupName";

        public const string REPORTID_KEY = "reportId";

        public const string REPORTRECORDERID_KEY = "recorderId";

        public const string RECORDDATETIME_KEY = "recordDate";

        public const string ISINACTIVE_KEY = "isInactive";

        public const string RELEASEDATETIME_KEY = "releaseDate";

        public const string EXPIRATIONDATETIME_KEY = "expirationDate";

        public const string USERBOLOREFERENCEID_KEY = "userBoloReferenceId";

        public const string USERID_KEY = "userId";

        public const string USERBOLOVERSION_KEY = "userBoloVersion";
    }
}
