using System;

namespace iTrak.Mobile.DTO.DailyLog
{
    /// <summary>
    /// A daily log entry, as a daily log or as the daily log an incident file carries.
    /// </summary>
    public interface IDailyLog
    {
        Guid DailyLogId { get; }
        string Number { get; }
        Guid PropertyGUID { get; }
        string Property { get; }
        Guid? DepartmentGUID { get; }
        DateTime OccurredDate { get; }
        DateTime? EndDate { get; }
        string Location { get; }
        string SubLocation { get; }
        string Topic { get; }
        bool IsHighPriority { get; }
        string Reference { get; }
        string Synopsis { get; }
        string Status { get; }
        string SecondaryOperator { get; }
        string Action { get; }
        string CreatedBy { get; }
        string ModifiedBy { get; }
        string ClosedBy { get; }
        DateTime CreatedDate { get; }
        DateTime? LastModifiedDate { get; }
        DateTime? ClosedDate { get; }
    }
}
