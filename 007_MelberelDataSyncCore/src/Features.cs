/*
 * Numbered capability values; 3 equals 1|2, so the values cannot be combined as bit flags.
 */
namespace Melberel.DataSync.Core
{
    public enum Features
    {
        SupportsBatchRequests = 1,
        SupportsCompression = 2,
        BatchPull = 3
    }
}
