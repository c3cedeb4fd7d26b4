using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using SQLite;
using Application = Android.App.Application;

namespace TalroNor.Mobile.Droid.Core
{
    /// <summary>
    /// The local database: telretia.db3 in the app's private files.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SQLiteAndroid : ISQLite
    {
        private const string DatabaseFileName = "telretia.db3";

        private static string DatabasePath => Path.Combine(Application.Context.FilesDir.Path, DatabaseFileName);

        public SQLiteConnection GetConnection()
        {
            return new SQLiteConnection(DatabasePath);
        }

        /// <summary>
        /// A copy of the database file as it is now, read while the app may keep it open.
        /// </summary>
        public async Task<Stream> GetDatabaseBackupAsync()
        {
            var backup = new MemoryStream();
            using (var file = new FileStream(DatabasePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
            {
                await file.CopyToAsync(backup);
            }

            backup.Position = 0;
            return backup;
        }
    }
}
