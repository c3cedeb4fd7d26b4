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
        /// A copy of the database as it is now, made by SQLite's own backup while the app may keep it
        /// open, so the rows still in its write-ahead log are in the copy too.
        /// </summary>
        public async Task<Stream> GetDatabaseBackupAsync()
        {
            var backupPath = DatabasePath + ".backup";
            using (var connection = GetConnection())
            {
                connection.Backup(backupPath);
            }

            var backup = new MemoryStream();
            using (var file = new FileStream(backupPath, FileMode.Open, FileAccess.Read))
            {
                await file.CopyToAsync(backup);
            }
            File.Delete(backupPath);

            backup.Position = 0;
            return backup;
        }
    }
}
