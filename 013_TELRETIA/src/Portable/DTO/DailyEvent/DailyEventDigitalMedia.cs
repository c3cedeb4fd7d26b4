/*
 * Attaches digital media to a daily event. The constructor tags it as ItemType.DailyEvent,
 * ParentId holds the event key as a string, and Clone passes a new DailyEventDigitalMedia to the
 * base Clone so the copy keeps this type.
 */
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.DailyEvent
{
    [JsonObject(Title = "DailyEventDigitalMediaTable")]
    public class DailyEventDigitalMedia : DigitalMediaBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "DailyEventDigitalMediaTable";

        public DailyEventDigitalMedia()
        {
            this.ItemTypeId = (int)ItemType.DailyEvent;
        }

        [Reference(typeof(DailyEvent), nameof(DailyEvent.DailyEventId))]
        public override string ParentId { get; set; }

        public override DigitalMediaBase Clone()
        {
            return Clone(new DailyEventDigitalMedia());
        }
    }
}
