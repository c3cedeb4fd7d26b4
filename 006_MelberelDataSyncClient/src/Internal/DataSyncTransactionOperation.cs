/*
 * Names two row changes; values start at 1, so a default zero matches neither.
 */
namespace Melberel.DataSync.Client.Internal
{
    internal enum DataSyncTransactionOperation
    {
        Created = 1,
        Updated = 2
    }
}
