/*
 * Describes which alerts to fetch, by device IDs, status, date range and group IDs. Its defaults
 * match everything.
 */
using System;
using System.Collections.Generic;
using TELRETIA.Blert.Enum;

namespace TELRETIA.Portable.Blert.DTO
{
    public class DeviceIDRequestDTO
    {
        public DeviceIDRequestDTO()
        {
            DeviceIds = new List<string>();
            // if not set, cover requests from all time
            StartDate = DateTime.MinValue;
            // DateTime.MaxValue.Date is midnight at the start of the last representable day, so
            // the default end excludes that day's later times.
            EndDate = DateTime.MaxValue.Date;
            // The default is an empty string rather than null.
            GroupIds = "";
            MobileAlertStatusFilter = MobileAlertStatusFilter.All;
        }
        public List<string> DeviceIds { get; set; }
        public MobileAlertStatusFilter MobileAlertStatusFilter { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string GroupIds { get; set; }
    }
}
