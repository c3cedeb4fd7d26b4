/*
 * Tracks one user's safety-check timer: when it was last updated and, in the nullable
 * AlertSentDateTime, when an alert was sent, with an id, recorder, record date and inactive flag.
 */
using System;
using SQLite;

namespace TELRETIA.Portable.DTO
{
	public class MobileSafetyCheckOfficerTimer
	{

        public int MobileSafetyCheckOfficerTimerId { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }

        public int UserId { get; set; }
        public DateTime LastUpdatedTimerDateTime { get; set; }
        public DateTime? AlertSentDateTime { get; set; }
	}
}
