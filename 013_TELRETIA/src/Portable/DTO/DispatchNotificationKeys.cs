/*
 * Holds key names for dispatch notification fields: call number, priority and times, location,
 * contacts, the dispatched officer and group, and flags. The values are short camelCase strings,
 * some of them shortened, so a constant's name does not always match its text. For example,
 * ENFORCECHRONOLOGICAL_KEY is "useChrono" and REFERENCEID_KEY is "refId".
 */
using Newtonsoft.Json;
using TELRETIA.Portable.Enum;

namespace TELRETIA.Portable.DTO
{
	public static class DispatchNotificationKeys
	{
		public const string USERID_KEY = "userId";
		public const string CALLID_KEY = "callId";
		public const string CALLNUMBER_KEY = "callNumber";
		public const string DISPATCHEDDATETIME_KEY = "dispatchedDate";
		public const string PRIORITY_KEY = "priority";
		public const string PRIORITYCOLOR_KEY = "priorityColor";
		public const string CALLDATETIME_KEY = "callDateTime";
		public const string FINALCALLTYPE_KEY = "finalCallType";
		public const string LOCATION_KEY = "location";
		public const string LOCATIONADDRESS_KEY = "locationAddress";
		public const string SPECIFICLOCATION_KEY = "specificLocation";
		public const string CONTACTLIST_KEY = "contacts";
		public const string VERSION_KEY = "version";
		public const string DISPATCHEDOFFICERID_KEY = "officerId";
		/// <summary>
		/// Both "groupId" and "userId" are the same strings used in BoloNotificationKeys.
		/// </summary>
		public const string DISPATCHEDGROUPID_KEY = "groupId";
		public const string ISCOMPLETED_KEY = "completed";
		public const string USELAF_KEY = "useLaf";
		public const string ENFORCECHRONOLOGICAL_KEY = "useChrono";
		public const string REFERENCEID_KEY = "refId";
		public const string DISPATCHEDACTION_KEY = "dispatchedAction";
		public const string DISPATCHEDOFFICERNAME_KEY = "dispatchedOfficerName";

	}
}
