namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// What a watched-list push message did to the person it carries ("subjectAction").
    /// </summary>
    public enum NotificationAction
    {
        Add,
        Remove
    }
}
