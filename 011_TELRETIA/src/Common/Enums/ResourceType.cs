/*
 * Kinds of resource: a module (1) or a report (2).
 */
namespace TELRETIA.Common.Enums
{
    public enum ResourceType
    {
        Module = 1,
        Report =2
    }
}
