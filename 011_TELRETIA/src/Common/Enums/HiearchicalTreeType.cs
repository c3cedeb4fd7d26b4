/*
 * Numbers the four kinds of hierarchical tree, starting from zero.
 */
namespace TELRETIA.Common.Enums
{
    public enum HiearchicalTreeType
    {
        IncidentType = 0,
        Location = 1,
        Group = 2,
        Officer = 3
    }
}
