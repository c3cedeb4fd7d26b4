/*
 * Identifies add-on products by numeric code: Blert is 1 and GuardTour is 2.
 */
namespace TELRETIA.Common.Enums
{
    public enum AddonType
    {
        Blert = 1,

        GuardTour = 2
    }
}
