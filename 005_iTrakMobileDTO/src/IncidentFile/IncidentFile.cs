using System;
using iTrak.Mobile.DTO.DailyLog;
using SQLite;

namespace iTrak.Mobile.DTO.IncidentFile
{
    /// <summary>
    /// An incident file, with the fields of the daily log it belongs to (DailyLog*), so that a
    /// file stands as its daily log where that log isn't stored.
    /// </summary>
    public class IncidentFile : DtoBase, IDailyLog
    {
        [Column("id")]
        public Guid IncidentFileId { get; set; }
        public string Number { get; set; }
        public string Status { get; set; }
        public DateTime OccurredDate { get; set; }
        public DateTime? OccurredTillDate { get; set; }
        public DateTime ReportedDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? ClosedDate { get; set; }
        public string IncidentType { get; set; }
        public string Specific { get; set; }
        public string Category { get; set; }
        public string Checklist { get; set; }
        public string Custom3 { get; set; }
        public string Custom4 { get; set; }
        public bool CopyMedia { get; set; }

        public Guid PropertyGUID { get; set; }
        public string Property { get; set; }
        public Guid? DepartmentGUID { get; set; }
        public string Location { get; set; }
        public string SubLocation { get; set; }
        public string Reference { get; set; }
        public string Synopsis { get; set; }

        public Guid DailyLogId { get; set; }
        public string DailyLogNumber { get; set; }
        public DateTime DailyLogOccurredDate { get; set; }
        public string DailyLogStatus { get; set; }
        public DateTime? DailyLogClosedDate { get; set; }
        public string DailyLogClosedBy { get; set; }
        public string DailyLogAction { get; set; }
        public Guid? DailyLogDepartmentGUID { get; set; }

        // As a daily log, the file shows its DailyLog* fields; it has no topic, end date,
        // priority, secondary operator or edits of its own daily log.
        string IDailyLog.Number => DailyLogNumber;
        DateTime IDailyLog.OccurredDate => DailyLogOccurredDate;
        string IDailyLog.Status => DailyLogStatus;
        string IDailyLog.Action => DailyLogAction;
        string IDailyLog.ClosedBy => DailyLogClosedBy;
        DateTime? IDailyLog.ClosedDate => DailyLogClosedDate;
        DateTime? IDailyLog.EndDate => null;
        string IDailyLog.Topic => null;
        bool IDailyLog.IsHighPriority => false;
        string IDailyLog.SecondaryOperator => null;
        string IDailyLog.ModifiedBy => null;
        DateTime? IDailyLog.LastModifiedDate => null;
    }
}
