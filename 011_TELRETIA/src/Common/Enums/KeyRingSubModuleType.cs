/*
 * Numbers the four key ring sub-modules from 1 to 4.
 */
namespace TELRETIA.Common.Enums
{
    public enum KeyRingSubModuleType
    {
        BrowseKeyRings = 1,
        CheckInOutKeyRing = 2,
        Reports = 3,
        SetupKeyRings = 4
    }
}
