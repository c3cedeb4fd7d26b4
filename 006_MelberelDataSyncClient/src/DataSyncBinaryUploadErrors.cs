/*
 * Holds two string constants that name binary upload error kinds.
 */
namespace Melberel.DataSync.Client
{
    internal static class DataSyncBinaryUploadErrors
    {
        public const string NOT_FOUND = "notfound";
        public const string UNAUTHORIZED = "unauthorized";
    }
}
