/*
 * Bundles the mobile-facing settings for the alerting features: labels, feature switches, an
 * upload limit, a license flag and per-addon group settings. The styling, logo and request-label
 * properties are marked Obsolete and JsonIgnore, so code can still use them (with a compiler
 * warning), but Json.NET leaves them out of payloads in both directions. The constructor fixes
 * Version at 1 and creates nothing else.
 */
using Newtonsoft.Json;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELRETIA.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    [Serializable]
    public class BlertSettings : IVersionedDto
    {
        /// <summary>
        /// Each Obsolete property here directs callers to AddonGroupSettingsModel, and JsonIgnore
        /// means a value set here never reaches a client through Json.NET.
        /// </summary>
        [Obsolete("Use AddonGroupSettingsModel instead")]
        [JsonIgnore]
        public string HeaderBGColor { get; set; }

        [Obsolete("Use AddonGroupSettingsModel instead")]
        [JsonIgnore]
        public string PageBGColor { get; set; }

        [Obsolete("Use AddonGroupSettingsModel instead")]
        [JsonIgnore]
        public string HeaderFontColor { get; set; }

        [Obsolete("UUsesing AddonGroupSettingsModel instead")]
        [JsonIgnore]
        public string PageFontColor { get; set; }

        [Obsolete("Use AddonGroupSettingsModel instead")]
        [JsonIgnore]
        public string CompanyLogoBase64String { get; set; }

        [Obsolete("Use AddonGroupSettingsModel instead")]
        [JsonIgnore]
        public string MainPageBGImgBase64String { get; set; }

        public string MaxFileUploadSize { get; set; }

        public int Version { get; protected set; }
        
        public string UserProfileSetting { get; set; }
        public bool AllowAnonymousChats { get; set; }
        public bool AllowEthicsReporting { get; set; }
        public bool EnableBeacons { get; set; }
        /// <summary>
        /// These three switches are strings rather than bools like the flags above, so a reader has
        /// to interpret the text value itself.
        /// </summary>
        public string Is911ButtonEnabled { get; set; }
        public string Is360StaySafeEnabled { get; set; }
        public string IsSilentAlertEnabled { get; set; }

        [Obsolete("Use AddonGroupSettingsModel instead")]
        [JsonIgnore]
        public string NewSecurityRequestLabel { get; set; }

        public string SecurityCategoryLabel { get; set; }
        public string SecurityCategoryPluralLabel { get; set; }
        public string MobileGroupLabel { get; set; }

        public bool HasAlertButtonLicense { get; set; }
        /// <summary>
        /// The constructor does not create this list or AddonModel, so both stay null until they
        /// are assigned.
        /// </summary>
        public List<AddonGroupSettingsModel> AddonGroupSettings { get; set; }
        public AddonModel AddonModel { get; set; }

        public BlertSettings()
        {
            Version = 1;
        }
    }
}
