/*
 * Codes for three OLR-related modules: 132, 133 and 135.
 */
namespace TELRETIA.Common.Enums
{
    public enum OLRModuleType
    {
        OLR = 132,
        OPR = 133,
        OVT = 135
    }
}
