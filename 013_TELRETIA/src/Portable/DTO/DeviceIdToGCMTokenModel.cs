namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Model used to map device id to GCM push notification token
    /// </summary>
    public class DeviceIdToGCMTokenModel
    {
        /// <summary>
        /// Gets or sets the device id
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the google push notification token
        /// </summary>
        public string GCMToken { get; set; }
    }
}
