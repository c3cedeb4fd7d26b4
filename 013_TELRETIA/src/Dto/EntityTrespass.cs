/*
 * EntityTrespass is a trespass record that sqlite-net stores by its class name. It holds
 * conditions, the barred location, police details and issue and expiration dates.
 */
using SQLite;
using System;

namespace TELRETIA.Dto
{
    public class EntityTrespass
    {
        /// <summary>
        /// sqlite-net fills this key with the generated rowid after insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? SqliteId { get; set; }

        public int? ParentSqliteId { get; set; }
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public int? ContactId { get; set; }
        public string Conditions { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string PoliceRefNum { get; set; }
        public string PoliceOfficer { get; set; }
        public string BarredFrom { get; set; }
        /// <summary>
        /// TrespassIssuedDate is not nullable, so it reads DateTime.MinValue when unset.
        /// ExpirationDate can be null.
        /// </summary>
        public DateTime TrespassIssuedDate { get; set; }
    }
}
