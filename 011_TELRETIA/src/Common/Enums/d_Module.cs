/*
 * Two module codes; PassDownLog is 146 here but 129 in ModuleType.
 */
namespace TELRETIA.Common.Enums
{
    public enum d_Module
    {
        PassDownLog = 146,
        SafeRoadsIntegration = 158
    }
}
