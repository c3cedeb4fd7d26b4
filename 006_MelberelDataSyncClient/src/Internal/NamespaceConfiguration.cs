/*
 * Declares an empty internal class with no members or behavior.
 */
namespace Melberel.DataSync.Client.Internal
{
    internal class NamespaceConfiguration
    {
    }
}
