/*
 * Stores one piece of contact text with an integer type code, plus an id, recorder, record date
 * and inactive flag.
 */
using System;
using SQLite;

namespace TELRETIA.Portable.DTO
{
	public class MobileSafetyCheckContactInfo
    {
        public int MobileSafetyCheckContactInfoId { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }

        public string ContactInfo { get; set; }
        public int ContactInfoType { get; set; }

    }
}
