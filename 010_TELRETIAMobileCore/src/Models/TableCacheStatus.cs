/*
 * One row per cached table, keyed by table name, holding that table's last sync time.
 */
using System;
using SQLite;

namespace TELRETIA.Mobile.Core.Models
{
	public class TableCacheStatus
	{
		[PrimaryKey]
		public string TableName { get; set; }
		/// <summary>
		/// LoadDelta writes DateTime.UtcNow here after each pull that succeeds.
		/// </summary>
		public DateTime LastSynced { get; set; }
	}
}
