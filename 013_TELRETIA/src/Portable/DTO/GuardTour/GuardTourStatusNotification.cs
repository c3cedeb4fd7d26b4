using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    /// <summary>
    /// Sent when a tour changes status; Status carries the new state as free text, so consumers
    /// compare strings rather than an enum.
    /// </summary>
    public class GuardTourStatusNotification
    {
        /// <summary>
        /// Name of the Tour
        /// </summary>
        public string TourTitle { get; set; }

        /// <summary>
        /// This is the new current status of the tour (completed, skipped, canceled)
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Name of the person who initiated the status change
        /// </summary>
        public string StatusChangedBy { get; set; }

        /// <summary>
        /// Date the status change was initiated
        /// </summary>
        public DateTime StatusDateTime { get; set; }
    }
}
