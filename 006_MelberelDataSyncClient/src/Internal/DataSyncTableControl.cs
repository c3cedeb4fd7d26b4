/*
 * SQLite row that tracks the last sync time and a sync key per table; storage migrates its table
 * before every other system table.
 */
using SQLite;
using System;

namespace Melberel.DataSync.Client.Internal
{
    internal sealed class DataSyncTableControl
    {
        [SQLite.PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string TableName { get; set; }
        public DateTime LastSync { get; set; }
        public string SyncKey { get; set; }

        public DataSyncTableControl() { }
        public DataSyncTableControl(string tableName)
        {
            TableName = tableName;
            // Stamped in UTC, unlike DataSyncTransactionLog.RecordDate.
            LastSync = DateTime.UtcNow;
        }
    }
}
