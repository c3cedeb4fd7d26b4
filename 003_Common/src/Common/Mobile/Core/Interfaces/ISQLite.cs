/*
 * Provides a SQLite connection and a stream holding a database backup.
 */
using System.IO;
using System.Threading.Tasks;
using SQLite;

namespace Common.Mobile.Core.Interfaces
{
	public interface ISQLite
	{
		SQLiteConnection GetConnection();
		Task<Stream> GetDatabaseBackupAsync();
	}
}
