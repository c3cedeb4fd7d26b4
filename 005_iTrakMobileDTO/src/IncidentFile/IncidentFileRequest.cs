using System;

namespace iTrak.Mobile.DTO.IncidentFile
{
    /// <summary>
    /// Search of incident files that occurred between Start and End, at most RecordMax of them.
    /// </summary>
    public class IncidentFileRequest
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public int RecordMax { get; set; }
    }
}
