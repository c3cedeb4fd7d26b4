using System;

namespace TELRETIA.Portable.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class EthicsReportingAnswerModel
    {
        /// <summary>
        /// Paired with TimeZone so the receiver can read the local answer time.
        /// </summary>
        public DateTime AnswerDate { get; set; }
        public String TimeZone { get; set; }
        public int QuestionID { get; set; }
        public string EthicsReportAnswer { get; set; }
        public string DeviceID { get; set; }
    }
}
