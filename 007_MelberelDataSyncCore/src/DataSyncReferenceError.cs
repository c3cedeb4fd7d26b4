/*
 * Marks reference failures; on a create, the push executor checks its Message for a primary key
 * violation.
 */
namespace Melberel.DataSync.Core
{
    public class DataSyncReferenceError : DataSyncError
    {
    }
}
