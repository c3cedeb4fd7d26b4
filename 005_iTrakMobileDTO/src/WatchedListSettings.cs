/*
 * Two switches: watched list licensed, and watched list notifications on.
 */
namespace iTrak.Mobile.DTO
{
    public class WatchedListSettings
    {
        public bool HasWatchedListLicense { get; set; }
        public bool HasWatchedListNotifications { get; set; }
    }
}
