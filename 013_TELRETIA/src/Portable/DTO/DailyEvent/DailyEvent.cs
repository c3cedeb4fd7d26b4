/*
 * Maps one officer activity entry: who (UserId), what kind (ActivityTypeId), when (EventStart and
 * an optional EventEnd), and where (location ids or a street address). It also holds an optional
 * link to a report through a nullable ReportId. BackupOfficers is excluded from the table mapping
 * and is not initialized, so it is null until assigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Report;
using SQLite;

namespace TELRETIA.Portable.DTO.DailyEvent
{
    [JsonObject(Title = "DailyEventTable")]
    public class DailyEvent : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "DailyEventTable";

        [Column("id")]
        public int DailyEventId { get; set; }
        public int UserId { get; set; }
        public int ActivityTypeId { get; set; }
        [Reference(typeof(Report.Report), nameof(Report.Report.ReportId))]
        public System.Guid? ReportId { get; set; }
        [DateTimeLocal]
        public System.DateTime RecordDate { get; set; }
        [DateTimeLocal]
        public System.DateTime EventStart { get; set; }
        [DateTimeLocal]
        public System.DateTime? EventEnd { get; set; }
        public int? LocationId { get; set; }
        public int? SecondaryLocationId { get; set; }
        public int? GroupId { get; set; }
        /// <summary>
        /// MaxLength sets each address part's declared column size: street number and zip 20,
        /// street 200, the rest 50. Note has no limit.
        /// </summary>
        [MaxLength(20)]
        public string StreetNumber { get; set; }
        public int? DirectionId { get; set; }
        [MaxLength(200)]
        public string Street { get; set; }
        public int? StreetTypeId { get; set; }
        [MaxLength(50)]
        public string Apartment { get; set; }
        [MaxLength(50)]
        public string City { get; set; }
        [MaxLength(50)]
        public string State { get; set; }
        [MaxLength(20)]
        public string Zip { get; set; }
        [MaxLength(50)]
        public string Country { get; set; }
        public string Note { get; set; }
        public bool? IsForCaseReport { get; set; }
        public bool? IncludeInPassDown { get; set; }
        [DateTimeLocal]
        public System.DateTime? PassDownExpireDate { get; set; }
        [Ignore]
        public List<BackupOfficer> BackupOfficers { get; set; }
    }
}
