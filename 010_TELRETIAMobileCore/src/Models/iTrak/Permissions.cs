/*
 * Permission code constants grouped by module: daily logs, incident files, incident file
 * narratives, subjects, contacts and personnel.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models.iTrak
{
	[ExcludeFromCodeCoverage]
	public static class Permissions
	{
		public static class DailyLog
		{
			#region PERMISSIONS

			/// <summary>
			/// ModuleId names the module; the other constants are permission codes for that module.
			/// </summary>
			public const string ModuleId = "DailyLog";
			public const string Create = "Create_DailyLog";
			public const string View = "View_DailyLog";
			public const string ViewMyOwn = "ViewMyOwn_DailyLog";
			/// <summary>
			/// The code text can differ from the constant name: EditMyOwn maps to EditOwn_,
			/// EditClosed to EditAfterClose_ and MarkAsClosed to Close_.
			/// </summary>
			public const string EditMyOwn = "EditOwn_DailyLog";
			public const string EditClosed = "EditAfterClose_DailyLog";
			public const string Edit = "Edit_DailyLog";
			public const string MarkAsClosed = "Close_DailyLog";

			#endregion
		}

		public static class IncidentFile
		{
			#region PERMISSIONS

			public const string ModuleId = "IncidentFile";
			public const string Create = "Create_IncidentFile";
			public const string View = "View_IncidentFile";
			public const string ViewMyOwn = "ViewMyOwn_IncidentFile";
			public const string EditMyOwn = "EditOwn_IncidentFile";
			public const string EditClosed = "EditAfterClose_IncidentFile";
			public const string Edit = "Edit_IncidentFile";
			public const string MarkAsClosed = "Close_IncidentFile";

			#endregion
		}

		public static class IncidentFileNarrative
		{
			#region PERMISSIONS

			public const string ModuleId = "IncidentFileNarrative";
			/// <summary>
			/// Create, edit and delete use DetailedReport_Notes codes, while the view and close
			/// constants reuse the exact incident file codes.
			/// </summary>
			public const string Create = "DetailedReport_Notes_Create";
			public const string View = "View_IncidentFile";
			public const string ViewMyOwn = "ViewMyOwn_IncidentFile";
			public const string EditMyOwn = "DetailedReport_Notes_EditMyOwn";
			public const string EditClosed = "EditAfterClose_IncidentFile";
			public const string Edit = "DetailedReport_Notes_Edit";
			public const string MarkAsClosed = "Close_IncidentFile";
			public const string Delete = "DetailedReport_Notes_Delete";

			#endregion
		}

		public static class Subject
		{
			public static class SubjectRecords
			{
				#region PERMISSIONS
				public const string View = "View_SubjectRecords";
				/// <summary>
				/// Global creation uses the plain Create_ code; creation at property or
				/// property-group level has its own codes.
				/// </summary>
				public const string CreateAtGlobal = "Create_SubjectRecords";
				public const string CreateAtProperty = "CreateAtProperty_SubjectRecords";
				public const string CreateAtPropertyGroup = "CreateAtPropertyGroup_SubjectRecords";
				public const string Edit = "Edit_SubjectRecords";
				public const string MakeGlobal = "MakeGlobal_SubjectRecords";
				#endregion
			}
		}

		public static class Contact
		{
			public static class ContactRecords
			{
				#region PERMISSIONS

				/// <summary>
				/// Contact records use GenericParticipants codes rather than Contact.
				/// </summary>
				public const string View = "View_GenericParticipants";
				public const string Create = "Create_GenericParticipants";
				public const string Edit = "Edit_GenericParticipants";
				public const string MakeGlobal = "MakeGlobal_GenericParticipants";

				#endregion
			}
		}

		public static class Personnel
		{
			public static class PersonnelRecords
			{
				#region PERMISSIONS

				public const string View = "View_PersonnelRecords";
				public const string Create = "Create_PersonnelRecords";
				public const string Edit = "Edit_PersonnelRecords";
				public const string MakeGlobal = "MakeGlobal_PersonnelRecords";

				#endregion
			}
		}
	}
}
