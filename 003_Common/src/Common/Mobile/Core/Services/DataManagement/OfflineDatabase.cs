/*
 * SQLite connection that waits up to one second on a locked database, runs in write-ahead logging
 * mode, and exposes one static lock object.
 */
using System;
using SQLite;

namespace Common.Mobile.Core.Services.DataManagement
{
    public class OfflineDatabase : SQLiteConnection
    {
        public OfflineDatabase(string databasePath, SQLiteOpenFlags openflags) 
            : base(databasePath, openflags, true)
        {
            BusyTimeout = TimeSpan.FromSeconds(1);

            EnableWriteAheadLogging();
        }

        public static object WriteCacheLock = new object();
    }
}
