/*
 * Carries the parameters of a case report call: a date window, a numeric range, paging, group and
 * officer filters, a reference number, and optional CaseReport and Report payloads.
 */
using TELRETIA.Dto.Interface;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace TELRETIA.Dto
{
    public class CaseReportRequest : IServiceDto
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public int? StartRange { get; set; }
        public int? EndRange { get; set; }
        public int? currentUserId { get; set; }
        public CaseReport CaseReport { get; set; }
        public Report Report { get; set; }
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Page is 1 unless the caller sets it.
        /// </summary>
        public int Page { get; set; }  = 1;

        public int? GroupId { get; set; }

        /// <summary>
        /// Id is a Guid? here, while CaseReport.Id is a string.
        /// </summary>
        public Guid? Id { get; set; }

        public int? SearchOfficerId { get; set; }

        public int? RecordMax { get; set; }

        public bool? IsForMobileSearch { get; set; }

        public bool? IncludeDeletedInSearchResults { get; set; }
    }
}
