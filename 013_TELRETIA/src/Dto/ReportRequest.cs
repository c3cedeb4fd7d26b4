/*
 * Request carrying a Report plus optional Guid id and group filters.
 */
using System;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class ReportRequest: IServiceDto
    {
        public Report Report { get; set; }
        public Guid? Id { get; set; }
        public int? GroupId { get; set; }
    }
}
