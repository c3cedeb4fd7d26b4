/*
 * Numbers the five property sub-modules from 1 to 5, starting at PropertyMangager.
 */
namespace TELRETIA.Common.Enums
{
    public enum PropertySubModuleType
    {
        PropertyMangager = 1,
        PropertyRelease = 2,
        PropertyInventory = 3,
        PropertyCheckInOut = 4,
        PropertySearch = 5,
    }
}
