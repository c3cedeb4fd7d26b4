namespace TalroNor.Mobile.Forms.Models.TalroNor
{
    /// <summary>
    /// A heading between the groups of a call's details (contacts, notes).
    /// </summary>
    public class DispatchCallInfoSectionModel
    {
        public string Title { get; set; }
    }
}
