using System;

namespace TELRETIA.Portable.DTO.DTO.CleryReview
{
    /// <summary>
    /// Data where the date range is tucked in the return data to
    /// review what was used to filter the query.
    /// </summary>
    public class CleryReviewDateRange
    {

        public int RecordCount { get; set; }

        /// <summary>
        /// MinRange and MaxRange echo the filter applied, not values found in the data.
        /// </summary>
        public DateTime MinRange { get; set; }
        public DateTime MaxRange { get; set; }
    }
}
