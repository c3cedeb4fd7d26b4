using System;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// One row of the daily log search results.
    /// </summary>
    public class DailyLogSearchModel
    {
        public string DailyLogId { get; set; }

        public string Number { get; set; }

        /// <summary>
        /// The occurred date in the user's date and time formats; DailyLogDateTime keeps the value
        /// the list is sorted by.
        /// </summary>
        public string DailyLogFormattedDateTime { get; set; }

        public DateTime DailyLogDateTime { get; set; }

        /// <summary>
        /// "Location - Sub Location", or whichever of the two is set.
        /// </summary>
        public string LocationSubLocation { get; set; }

        public string Topic { get; set; }

        public string CreatedBy { get; set; }
    }
}
