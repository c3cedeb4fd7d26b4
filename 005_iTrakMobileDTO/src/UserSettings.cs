namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// The user's preferences, such as the formats dates and times are shown in.
    /// </summary>
    public class UserSettings
    {
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }
}
