/*
 * Holds custom printer header and footer text for a GroupId as a service DTO that also implements
 * IOfflineTable, stored in SQLite keyed by Id.
 */
using System;
using TELRETIA.Dto.Interface;
using SQLite;
using Newtonsoft.Json;
using TELRETIA.Common.Extensions;

namespace TELRETIA.Dto
{
    public class PrinterSettings : IServiceDto, IOfflineTable
    {
        [PrimaryKey]
        public int? Id { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public int? GroupId { get; set; }
        public string CustomHeaderText { get; set; }
        public string CustomFooterText { get; set; }

        /// <summary>
        /// Neither stored nor serialized. Reading parses RecordDate as a long and falls back to
        /// DateTime.Now when it is null, empty or not numeric; assigning rewrites RecordDate as the
        /// converted number's text.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public DateTime RawRecordDate
        {
            get
            {
                long unixTime;
                if (long.TryParse(RecordDate, out unixTime))
                {
                    return unixTime.FromUnixTime();
                }
                return DateTime.Now;
            }
            set
            {
                RecordDate = value.ToUnixTime().ToString();
            }
        }
    }
}
