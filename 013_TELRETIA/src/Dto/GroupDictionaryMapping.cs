/*
 * GroupDictionaryMapping ties a dictionary item to a group, with removed and private flags. It
 * keeps RecordDate as text and offers RawRecordDate as a DateTime view of it.
 */
using Newtonsoft.Json;
using TELRETIA.Common.Extensions;
using SQLite;
using System;

namespace TELRETIA.Dto
{
    public class GroupDictionaryMapping
    {
        public int? Id { get; set; }
        public string DictionaryName { get; set; }
        public int? DictionaryId { get; set; }
        public int? ItemId { get; set; }
        public int? GroupId { get; set; }
        public bool? IsRemoved { get; set; }
        public bool? IsPrivate { get; set; }
        public int? Recorder {get;set;} 
        public string RecordDate {get;set;} 

        /// <summary>
        /// [Ignore] and [JsonIgnore] keep this computed view out of both the table and Json.NET
        /// output, so only the RecordDate string is stored or sent.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public DateTime? RawRecordDate
        {
            get
            {
                long ticks;
                // Any RecordDate that is not a whole number that fits in a long yields null: for
                // example null, an empty string or "abc". Digit strings such as "1500000000" are
                // passed to FromUnixTime.
                if (long.TryParse(RecordDate, out ticks))
                {
                    return  ExtensionMethods.FromUnixTime(ticks);
                }
                return null;
            }
            // Setting null clears RecordDate. Any other value is converted with ToUnixTime and
            // stored as its decimal string.
            set { RecordDate = value != null ? value.Value.ToUnixTime().ToString() : null; }
        }
    }
}
