/*
 * Contact channels for a mobile safety check; Email is 0, the default.
 */
namespace TELRETIA.Common.Enums
{
    public enum MobileSafetyCheckContactInfoType
    {
        Email = 0,
        Phone = 1
    }
}
