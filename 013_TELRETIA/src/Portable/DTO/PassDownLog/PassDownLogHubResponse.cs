/*
 * Message about a pass-down action, naming the user, the daily event, an optional report and the
 * action taken.
 */
using System;

namespace TELRETIA.Portable.DTO.PassDownLog
{
    public class PassDownLogHubResponse
    {
        public int UserId { get; set; }
        public int DaillyEventId { get; set; }
        public Guid? ReportId { get; set; }
        public PassDownLogActionType Action { get; set; }
    }
}
