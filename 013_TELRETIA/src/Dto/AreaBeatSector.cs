/*
 * Holds one area, beat or sector row, stored by SQLite and keyed on ID; locationIds is marked
 * [Ignore], so it lives only in memory and is never written to the table.
 */
using SQLite;
using System;
using System.Collections.Generic;

namespace TELRETIA.Dto
{
	public class AreaBeatSector
	{
        [PrimaryKey]
		public int ID { get; set; }
		public int GroupId { get; set; }
		public string AreaBeatSector1 { get; set; }
		public string Abbreviation { get; set; }
		public string Color { get; set; }
		public int Recorder { get; set; }
		public DateTime RecordDate { get; set; }
		public bool? IsInactive { get; set; }

        [Ignore]
        public List<int> locationIds { get; set; }
	}
}
