/*
 * Carries the parameters of a daily event call: a date window, a numeric range, user, activity,
 * location, note and search term filters, paging, and an optional event payload.
 */
using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Dto
{
    public class DailyEventRequest : IServiceDto
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public int? StartRange { get; set; }
        public int? EndRange { get; set; }
        public int? UserId { get; set; }
        public DailyEvent Event { get; set; }
        /// <summary>
        /// ActivityTypeId is non-nullable, so it is 0 when the caller does not set it.
        /// </summary>
        public int ActivityTypeId { get; set; }
        public int? LocationId { get; set; }
        public string Note { get; set; }
        public string SearchTerm { get; set; }

        public int? GroupId { get; set; }
        /// <summary>
        /// Page is 1 unless the caller sets it.
        /// </summary>
        public int Page { get; set; } = 1;

        public int? Id { get; set; }

        public int? RecordMax { get; set; }
        
         public bool? IncludeDeletedInSearchResults { get; set; }
    }
}
