/*
 * Media file attached to a daily log through ParentId.
 */
using Melberel.DataSync.Core;

namespace iTrak.Mobile.DTO.DailyLog
{
    public class DailyLogDigitalMedia : DigitalMediaBase
    {
        [Reference(typeof(DailyLog), nameof(DailyLog.DailyLogId))]
        public override string ParentId { get; set; }
        public string ContentType { get; set; }
        public string Extension { get; set; }

        public override DigitalMediaBase Clone()
        {
            // The base overload is handed a new instance; ContentType and Extension, declared only
            // here, are copied after.
            var clone = (DailyLogDigitalMedia)Clone(new DailyLogDigitalMedia());
            clone.ContentType = ContentType;
            clone.Extension = Extension;
            return clone;
        }
    }
}
