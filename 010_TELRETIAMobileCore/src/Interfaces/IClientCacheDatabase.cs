/*
 * Gives implementing models an SqliteId property marked as an auto-increment SQLite primary key.
 */
using SQLite;

namespace TELRETIA.Mobile.Core.Interfaces
{
	public interface IClientCacheDatabase
	{
		[PrimaryKey, AutoIncrement]
		int SqliteId { get; set; }

	}
}
