/*
 * Query for recently chosen info-from people: a result limit and one switch per person kind.
 */
namespace iTrak.Mobile.DTO.DailyLog
{
    public class DailyLogInfoFromSelectionHistoryRequest
    {
        public int MaxResults { get; set; }
        public bool IncludeCompany { get; set; }
        public bool IncludeContact { get; set; }
        public bool IncludePersonnel { get; set; }
        public bool IncludeSubject { get; set; }
    }
}
