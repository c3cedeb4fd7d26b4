/*
 * The narrative text of a report with a version number, stored in ReportNarrativeTable under an
 * int id and linked to its report by ReportId.
 */
using System;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using SQLite;

namespace TELRETIA.Portable.DTO.Report
{
    [JsonObject(Title = "ReportNarrativeTable")]
    public class ReportNarrative : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ReportNarrativeTable";
        
        /// <summary>
        /// RecordDate defaults to the device's local time when the object is built; values loaded
        /// afterwards replace it.
        /// </summary>
        public ReportNarrative()
        {
            RecordDate = System.DateTime.Now;
        }

        [DateTimeLocal]
        public DateTime RecordDate { get; set; }

        [Column("id")]
        public int ReportNarrativeId { get; set; }
        
        [Reference(typeof(Report), nameof(Report.ReportId))]
        public Guid ReportId { get; set; }

        public string Narrative { get; set; }
        public int NarrativeVersion { get; set; }
    }
}
