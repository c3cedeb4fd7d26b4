/*
 * Pairs a user id with a group id; the class has no SQLite attributes.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;


namespace TELRETIA.Mobile.Core.Models
{
	[ExcludeFromCodeCoverage]
	public class DailyEventBackupOfficerGroup
	{
		public int UserId { get; set; }
		public int GroupId { get; set; }
	}
}
