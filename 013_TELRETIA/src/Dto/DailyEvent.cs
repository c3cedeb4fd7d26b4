/*
 * Models one user daily event as the SQLite table UserDailyEvent, keyed on a nullable Id, and it
 * also works as a service DTO and offline table. Time fields are strings capped at 8 characters,
 * and address parts and Note carry their own length caps. BackupOfficers is [Ignore]d, so it lives
 * in memory only; the constructor creates it empty.
 */
using TELRETIA.Dto.Interface;
using SQLite;
using System;
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    [Table("UserDailyEvent")]
    public class DailyEvent : IServiceDto, IOfflineTable
    {
        public DailyEvent()
        {
            BackupOfficers = new List<DailyEventBackupOfficer>();
        }
        /// <summary>
        /// IsInactive, Recorder, UserId and ActivityTypeId are non-nullable, so unset values are
        /// false or 0 rather than null.
        /// </summary>
        public bool IsInactive { get; set; }

        /// <summary>
        /// Date and time fields here are strings limited to 8 characters.
        /// </summary>
        [MaxLength(8)]
        public string RecordDate { get; set; }

        public int Recorder { get; set; }

        [PrimaryKey]
        public int? Id { get; set; }

        public int UserId { get; set; }

        public int ActivityTypeId { get; set; }

        [MaxLength(8)]
        public string EventStart { get; set; }

        [MaxLength(8)]
        public string EventEnd { get; set; }

        public int? LocationId { get; set; }

        [MaxLength(20)]
        public string StreetNumber { get; set; }

        public int? DirectionId { get; set; }

        [MaxLength(200)]
        public string Street { get; set; }

        public int? StreetTypeId { get; set; }

        [MaxLength(50)]
        public string Apartment { get; set; }

        /// <summary>
        /// Note is the largest text column, capped at 6000 characters.
        /// </summary>
        [MaxLength(6000)]
        public string Note { get; set; }

        public int? GroupId { get; set; }

        public string ReportId { get; set; }

        [MaxLength(50)]
        public string City { get; set; }

        [MaxLength(50)]
        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public int? Call_Id { get; set; }

        public bool? IsForCaseReport { get; set; }

        public bool? IncludeInPassDown { get; set; }

        [MaxLength(8)]
        public DateTime? PassDownExpireDate { get; set; }

        [Ignore]
        public List<DailyEventBackupOfficer> BackupOfficers { get; set; }
    }
}
