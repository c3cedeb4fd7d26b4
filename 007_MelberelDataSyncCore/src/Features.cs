namespace Melberel.DataSync.Core
{
    public enum Features
    {
        BatchOperations = 1,
        Compression = 2,
        BatchPull = 3
    }
}
