using TELRETIA.Portable.Blert.DTO.Core;

namespace TELRETIA.Portable.Blert.DTO.Filter
{
    /// <summary>
    /// Used by `getBlertSettingsByAddonIdAndGroupId`, `getBlertSettingsByAddonIdAndBlertGroupId`,
    /// and `getBlertSettingByIdByAddonGroupIdByGroupId` to filter results (optional).
    /// </summary>
    public class BlertSettingsFilter : BlertSettingsBase
    {
        /// <summary>
        /// When set, the result is shaped by the named property lists rather than the full
        /// settings.
        /// </summary>
        public bool IsCustomResult { get; set; }
        public string GroupSettingsProperties { get; set; }
    }
}
