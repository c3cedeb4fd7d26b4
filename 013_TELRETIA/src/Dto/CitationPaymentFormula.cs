/*
 * Describes one citation payment rule row for the SQLite table CitationPaymentFormula: days,
 * operator, amount and trigger type. RecordDate is held as Unix-time text.
 */
using Newtonsoft.Json;
using TELRETIA.Common.Extensions;
using SQLite;
using System;

namespace TELRETIA.Dto
{
    [Table("CitationPaymentFormula")]
    public class CitationPaymentFormula
    {
        public bool? IsInactive { get; set; }

        public int? ID { get; set; }

        public string RecordDate { get; set; }

        public int? CitationTypeId { get; set; }

        public int? ViolationId { get; set; }

        public int? Days { get; set; }

        public string MathOperator { get; set; }

        public decimal Amount { get; set; }

        public int? GroupId { get; set; }

        public string TriggerType { get; set; }

        /// <summary>
        /// This is a computed view of RecordDate, and both attributes keep it out of the table and
        /// out of JSON.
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
                // Setting this replaces RecordDate with the Unix-time number rendered as text.
                RecordDate = value.ToUnixTime().ToString();
            }

        }
    }
}
