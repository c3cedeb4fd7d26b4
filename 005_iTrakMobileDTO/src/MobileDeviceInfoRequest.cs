namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// Registers the device for push notifications, with the user it is tied to (none when
    /// UserId is null), and tells whether it works offline.
    /// </summary>
    public class MobileDeviceInfoRequest
    {
        public string DeviceId { get; set; }
        public string FirebaseToken { get; set; }
        public string UserId { get; set; }
        public bool OfflineModeEnabled { get; set; }
    }
}
