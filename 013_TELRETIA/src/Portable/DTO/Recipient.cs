/*
 * A SQLite row in the Recipient table that holds recipient text and its RecipientType, with an
 * inactive flag, record date and recorder.
 */
using SQLite;
using TELRETIA.Common.Enums;
using System;

namespace TELRETIA.Portable.DTO
{
	[Table("Recipient")]
	public class Recipient
	{
		/// <summary>
		/// [PrimaryKey] without AutoIncrement, so the caller must supply RecipientId before insert;
		/// an unset id is 0.
		/// </summary>
		[PrimaryKey]
		public int RecipientId { get; set; }
		public string RecipientInfo { get; set; }
		public RecipientType RecipientType { get; set; }
        public bool IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
	}
}
