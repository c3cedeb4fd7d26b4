/*
 * Holds one daily log entry as a SQLite-mapped record that implements IDailyLog. It carries the
 * entry's number, PropertyGUID, times, place, topic and text fields, and who created, modified and
 * closed it.
 */
using System;
using SQLite;

namespace iTrak.Mobile.DTO.DailyLog
{
    public class DailyLog : DtoBase, IDailyLog
    {
        /// <summary>
        /// DailyLogId is read from and written to the column "id".
        /// </summary>
        [Column("id")]
        public Guid DailyLogId { get; set; }
        public string Number { get; set; }
        public Guid PropertyGUID { get; set; }
        public string Property { get; set; }
        public Guid? DepartmentGUID { get; set; }
        public DateTime OccurredDate { get; set; }
        /// <summary>
        /// EndDate, LastModifiedDate and ClosedDate may be null, while OccurredDate and CreatedDate
        /// always hold a value.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public string Location { get; set; }
        public string SubLocation { get; set; }
        public string Topic { get; set; }
        public bool IsHighPriority { get; set; }
        public string Reference { get; set; }
        public string Synopsis { get; set; }
        public string Status { get; set; }
        public string SecondaryOperator { get; set; }
        public string Action { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public string ClosedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? LastModifiedDate { get; set; }
        public DateTime? ClosedDate { get; set; }
    }
}
