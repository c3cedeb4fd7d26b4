using System;

namespace iTrak.Mobile.DTO.DailyLog
{
    /// <summary>
    /// Search of daily logs: occurred between Start and End, at a site (Guid.Empty for all).
    /// </summary>
    public class DailyLogRequest
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public Guid PropertyGUID { get; set; }
    }
}
