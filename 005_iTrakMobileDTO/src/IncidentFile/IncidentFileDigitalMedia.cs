/*
 * Media file attached to an incident file; ParentId refers to IncidentFile.IncidentFileId.
 */
using Melberel.DataSync.Core;

namespace iTrak.Mobile.DTO.IncidentFile
{
    public class IncidentFileDigitalMedia : DigitalMediaBase
    {
        [Reference(typeof(IncidentFile), nameof(IncidentFile.IncidentFileId))]
        public override string ParentId { get; set; }
        public string ContentType { get; set; }
        public string Extension { get; set; }

        public override DigitalMediaBase Clone()
        {
            // A new instance goes to the base overload; the two fields this subclass adds are then
            // set on the cast result.
            var clone = (IncidentFileDigitalMedia)Clone(new IncidentFileDigitalMedia());
            clone.ContentType = ContentType;
            clone.Extension = Extension;
            return clone;
        }
    }
}
