/*
 * Links a page id to a group id, stored in SQLite under an auto-incremented Id key.
 */
using System.Diagnostics.CodeAnalysis;
using SQLite;

namespace TELRETIA.Mobile.Core.Models
{
	[ExcludeFromCodeCoverage]
	public class FieldDefUseGroupMapping
	{
		[SQLite.PrimaryKeyAttribute]
		[SQLite.AutoIncrementAttribute]
		public int Id { get; set; }

		public int PageId { get; set; }
		public int GroupId { get; set; }
	}
}
