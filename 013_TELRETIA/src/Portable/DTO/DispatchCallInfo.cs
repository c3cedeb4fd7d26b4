/*
 * Describes one call dispatched to a user as a SQLite row: call number, times, priority, type,
 * location text and completion state. The geo position, contacts and notes are marked
 * SQLite.Ignore, so they are not columns of this table. The position, contact and note types each
 * carry their own fk_DispatchCallId to link back to the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace TELRETIA.Portable.DTO
{
    public class DispatchCallInfo
    {
        /// <summary>
        /// SQLite assigns Id on insert.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public int fk_User { get; set; }
        public int fk_DispatchCallId { get; set; }
        public int? fk_LocationId { get; set; }
        /// <summary>
        /// Both call times are non-nullable DateTime, so unset values read as DateTime.MinValue.
        /// </summary>
        public DateTime DispatchedDateTime { get; set; }
        public string DispatchCallNumber { get; set; }
        public DateTime DispatchCallDateTime { get; set; }
        public string DispatchCallPriority { get; set; }
        public int? DispatchCallPriorityColor { get; set; }
        public string DispatchFinalCallType { get; set; }
        public string DispatchCallLocation { get; set; }
        public string DispatchCallLocationAddress { get; set; }
        public string DispatchCallSpecificLocation { get; set; }
        public bool IsCompleted { get; set; }
        public bool EnforceChronological { get; set; }
        public int pk_DispatchedOfficer { get; set; }
        public byte[] Version { get; set; }
        public int GroupId { get; set; }
        public Guid ReferenceId { get; set; }
        public string DispatchedOfficerName { get; set; }

        /// <summary>
        /// Not saved with this row; it must be loaded or stored through its own table.
        /// </summary>
        [SQLite.Ignore]
        public DispatchCallGeoPosition DispatchCallGeoPosition { get; set; }
        [SQLite.Ignore]
        public List<DispatchCallInfoContact> DispatchCallInfoContacts { get; set; }
        [SQLite.Ignore]
        public List<DispatchCallInfoNote> DispatchCallInfoNotes { get; set; }
        public bool UseSpecificLocationAddressFormat { get; set; }
    }
}
