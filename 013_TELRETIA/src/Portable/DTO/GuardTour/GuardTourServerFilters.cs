/*
 * Filter sent to the server: one officer and a start and end date range.
 */
using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourServerFilters
    {
        public int OfficerId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
