using Newtonsoft.Json;

namespace TELRETIA.Mobile.Core.Interfaces
{
	/// <summary>
	/// Interface for Models with related SQlite objects that reflect the same data
	/// </summary>
	public interface IMobileCache
	{
		/// <summary>
		/// SqliteId of the parent row that this row belongs to.
		/// </summary>
		int ParentSqliteId { get; set; }
		
		int SqliteId { get; set; }
	}
}
