using System;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// App-wide settings for the upload notification, read when the foreground service registers
    /// its notification; set them before the first upload starts.
    /// </summary>
    public class BackgroundUploadConfiguration
    {
        /// <summary>
        /// Resource id of the app's own icon, it will be shown for the background upload notification
        /// </summary>
        /// <code>
        /// DataSync.UploadConfiguration.NotificationIcon = Resource.Drawable.icon;
        /// </code>
        public int NotificationIcon { get; set; }

        /// <summary>
        /// Message to be shown in the notification
        /// </summary>
        /// <code>
        /// DataSync.UploadConfiguration.NotificationMessage = "Preparing to upload your files";
        /// </code>
        public string NotificationMessage { get; set; }

        /// <summary>
        /// Activity to call when the notification is clicked, it helps to know when the app is running
        /// through the UploadStatus event
        /// </summary>
        /// <code>
        /// DataSync.UploadConfiguration.CallbackActivity = typeof(MainActivity);
        /// </code>
        public Type CallbackActivity { get; set; }

        /// <summary>
        /// All options are optional: zero icon, blank message or null activity are each skipped
        /// when the notification is built.
        /// </summary>
        public BackgroundUploadConfiguration()
        {
        }
    }
}
