/*
 * Describes one disposition row for a report type, keyed on a nullable ID, with a value, an
 * abbreviation and a citation letter flag. RecordDate is held as Unix-time text.
 */
using Newtonsoft.Json;
using TELRETIA.Common.Extensions;
using System;
using SQLite;

namespace TELRETIA.Dto
{
    public class Disposition
    {
        public bool? IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }

        [PrimaryKey]
        public int? ID { get; set; }
        public int? ReportTypeId { get; set; }
        public string Value { get; set; }

        public string Abbreviation { get; set; }

        public bool? GenerateCitationLetter { get; set; }

        /// <summary>
        /// This is a computed view of RecordDate, kept out of both the table and JSON.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public DateTime RawRecordDate
        {
            get 
            {
                long _seconds;
                // If RecordDate does not parse as a whole number (null, empty or text), the getter
                // returns the current local time instead of failing.
                if(long.TryParse(RecordDate, out _seconds))
                {
                    return _seconds.FromUnixTime();
                }
                return DateTime.Now;

            }
            set
            {
                // Setting this replaces RecordDate with the Unix-time number as text.
                RecordDate = value.ToUnixTime().ToString();
            }

        }
    }
}
