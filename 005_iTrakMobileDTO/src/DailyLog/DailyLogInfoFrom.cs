/*
 * Person a daily log's information came from, tied to the log by DailyLogGuid and synchronized as
 * a DtoBase record; it exposes the IPerson fields.
 */
using System;
using Melberel.DataSync.Core;
using SQLite;

namespace iTrak.Mobile.DTO.DailyLog
{
    /// <summary>
    /// A person the information of a daily log came from.
    /// </summary>
    public class DailyLogInfoFrom : DtoBase, IPerson
    {
        /// <summary>
        /// Mapped to the "id" column; the table's primary key stays the inherited ReferenceId.
        /// </summary>
        [Column("id")]
        public Guid DailyLogInfoFromId { get; set; }

        [Reference(typeof(DailyLog), nameof(DailyLog.DailyLogId))]
        public Guid DailyLogGuid { get; set; }
        public Guid PersonGuid { get; set; }
        public PersonType PersonType { get; set; }
        public string PersonId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public Guid PropertyGUID { get; set; }
    }
}
