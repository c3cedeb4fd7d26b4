/*
 * Holds the settings values of BlertSettings as one flat object, with a single
 * AddonGroupSettingsModel instead of a list and without the obsolete styling fields, AddonModel or
 * Version. Is911ButtonEnabled, Is360StaySafeEnabled and IsSilentAlertEnabled stay strings, as in
 * BlertSettings.
 */
using TELRETIA.Portable.DTO;

namespace TELRETIA.Portable.Blert.DTO.Result
{
    /// <summary>
    /// Returns a non-strongly typed result for `getBlertSettingsByAddonIdAndGroupId` and `getBlertSettingByIdByAddonGroupIdByGroupId`
    /// </summary>
    public class BlertSettingsFlat
    {
        public string UserProfileSetting { get; set; }
        public bool AllowAnonymousChats { get; set; }
        public bool AllowEthicsReporting { get; set; }
        public bool EnableBeacons { get; set; }
        public string Is911ButtonEnabled { get; set; }
        public string Is360StaySafeEnabled { get; set; }
        public string IsSilentAlertEnabled { get; set; }
        public string SecurityCategoryLabel { get; set; }
        public string SecurityCategoryPluralLabel { get; set; }
        public string MobileGroupLabel { get; set; }
        public string MaxFileUploadSize { get; set; }
        public bool HasAlertButtonLicense { get; set; }
        public AddonGroupSettingsModel AddonGroupSetting { get; set; }
    }
}
