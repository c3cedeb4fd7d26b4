/*
 * Assigns numeric codes to item kinds, mostly in the 101 to 166 range. Members are not listed in
 * numeric order, so Vehicle 104 comes after Entity 106, and Narrative 140 comes after
 * SecurityCategoryIcon 148.
 */
namespace TELRETIA.Common.Enums
{
    public enum ItemType
    {
        DailyEvent = 101,
        Property = 105,
        Entity = 106,
        Vehicle = 104,
        Report = 107,
        User = 117,
        DatabaseAccess = 120,
        ReportStatusChange = 142,
        Blert = 145,
        DocMan = 146,
        BlertWebsite = 147,
        SecurityCategoryIcon = 148,
        Narrative = 140,
        DocManEnterpriseFile = 149,
        DocManBlertFile = 150,
        DocumentCategoryIcon = 151,
        CitationPrintLogo = 153,
        Clery = 154,
        GuardTourAdHocImage = 156,
        GuardTourCheckpointAdHocImage = 157,
        DynamicFormFieldDataImage = 158,
        OLRDigitalMedia = 159,
        CommunityBackground = 160,
        CommunityLogo = 161,
        CommunityNewSecurityRequest = 162,
        CommunityResource = 163,
        LocationGeoLocation = 165,
        CommunityMobileAlertButton = 166,
        /// <summary>
        /// None is -1, which is outside the positive code range and is not the default 0; a
        /// default-valued ItemType matches no member.
        /// </summary>
        None = -1
    }
}
