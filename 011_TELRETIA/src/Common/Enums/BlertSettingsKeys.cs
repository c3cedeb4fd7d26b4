/*
 * Setting-name constants; each value equals its own field name.
 */
namespace TELRETIA.Common.Enums
{
    public static class BlertSettingsKeys
    {
        public const string ChatStillQueuedAlertInterval = "ChatStillQueuedAlertInterval";
    }
}
