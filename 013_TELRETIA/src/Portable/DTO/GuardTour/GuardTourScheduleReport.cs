/*
 * Pairs a report's Guid id with the guard tour schedule it belongs to.
 */
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Report;
using System;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourScheduleReport
    {
        public Guid ReportId { get; set; }

        public int GuardTourScheduleId { get; set; }
    }
}
