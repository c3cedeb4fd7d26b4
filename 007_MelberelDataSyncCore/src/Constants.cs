/*
 * Holds the version string that makes GetBinaryId read the id column instead of ReferenceId.
 */
namespace Melberel.DataSync.Core
{
    public static class Constants
    {
        public const string LEGACY_BACKEND_VERSION = "legacy";
    }
}
