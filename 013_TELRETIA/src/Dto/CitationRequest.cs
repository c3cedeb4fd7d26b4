/*
 * Carries the parameters of a citation service call: a date window, a numeric range, paging,
 * location, group and officer filters, a reference number, and optional Citation and Report
 * payloads.
 */
using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Dto
{
    public class CitationRequest : IServiceDto
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public int? StartRange { get; set; }
        public int? EndRange { get; set; }
        public int? currentUserId { get; set; }
        public Citation Citation { get; set; }
        public Report Report { get; set; }
        public int? LocationId { get; set; }
        public string ReferenceNumber { get; set; }

        public int? GroupId { get; set; }
        /// <summary>
        /// Page is 1 unless the caller sets it.
        /// </summary>
        public int Page { get; set; } = 1;

        public int? Id { get; set; }

        public int? SearchOfficerId { get; set; }
        /// <summary>
        /// Set max records returned from search result.
        /// </summary>
        public int? RecordMax { get; set; }

        public bool? IsForMobileSearch { get; set; }

        /// <summary>
        /// IsUpdateViolations is a nullable flag, so unset means null rather than false.
        /// </summary>
        public bool? IsUpdateViolations { get; set; }

        public bool?  IncludeDeletedInSearchResults { get; set; }
    }
}
