/*
 * Access modes for a permission check, including combined modes such as ReadOrWrite, numbered 0 to
 * 11.
 */
namespace TELRETIA.Common.Enums
{
    public enum ReadWritePrintType
    {
        None = 0,
        Read = 1,
        Write =2,
        Print = 3,
        Any =4,
        DontCare = 5,
        ReadOrWrite = 6,
        Delete = 7,
        Create = 8,
        CreateOrReadOrWrite = 9,
        CreateOrWrite = 10,
        CreateOrRead = 11,

    }
}
