namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// One cautionary alert about a person: a caution from the master name or an active trespass.
    /// </summary>
    public class CautionAlert
    {
        public string ContactName { get; set; }

        public string CautionType { get; set; }

        public string Description { get; set; }
    }
}
