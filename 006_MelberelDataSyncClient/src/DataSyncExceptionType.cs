/*
 * Lists the error categories a DataSyncException can carry; DataSyncExceptionHelper maps HTTP
 * statuses onto them.
 */
namespace Melberel.DataSync.Client
{
    public enum DataSyncExceptionType
    {
        Concurrency,
        Validation,
        Reference,
        Unexpected,
        NotFound,
        Unauthorized,
        ServerDown
    };
}
