/*
 * Wraps a flat settings object together with the addon ID, optional group ID and JSON properties
 * text inherited from BlertSettingsBase.
 */
using TELRETIA.Portable.Blert.DTO.Core;

namespace TELRETIA.Portable.Blert.DTO.Result
{
    public class BlertSettingsResult : BlertSettingsBase
    {
        public BlertSettingsFlat BlertSettings { get; set; }
    }
}
