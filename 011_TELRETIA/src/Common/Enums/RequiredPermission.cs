/*
 * Permission kinds numbered 0 to 4; IsReader is 0, the default.
 */
namespace TELRETIA.Common.Enums
{
    public enum RequiredPermission
    {
        IsReader = 0,
        IsWriter = 1,
        IsPrinter = 2,
        IsRemover = 3,
        IsCreator = 4
    }
}
