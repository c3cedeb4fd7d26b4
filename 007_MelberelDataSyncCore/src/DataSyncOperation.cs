/*
 * Kind of operation on a record; pull results always use Read.
 */
namespace Melberel.DataSync.Core
{
    public enum DataSyncOperation
    {
        Create = 1,
        Update = 2,
        Read = 3
    }
}
