/*
 * A media item attached to a report, stored in ReportDigitalMediaTable and built on
 * DigitalMediaBase.
 */
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using SQLite;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.Report
{
    [JsonObject(Title = "ReportDigitalMediaTable")]
    public class ReportDigitalMedia : DigitalMediaBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ReportDigitalMediaTable";
        
        /// <summary>
        /// Overridden only to add the Reference to Report.ReportId; the property stays a string.
        /// </summary>
        [Reference(typeof(Report), nameof(Report.ReportId))]
        public override string ParentId { get; set; }

        /// <summary>
        /// Sets ItemTypeId to ItemType.Report on construction.
        /// </summary>
        public ReportDigitalMedia()
        {
            ItemTypeId = (int)ItemType.Report;
        }

        /// <summary>
        /// Passes a new ReportDigitalMedia to the base Clone(target) overload, which fills it.
        /// </summary>
        public override DigitalMediaBase Clone()
        {
            return Clone(new ReportDigitalMedia());
        }
    }
}
