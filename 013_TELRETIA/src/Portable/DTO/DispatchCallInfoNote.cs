/*
 * Note text for a dispatch call with an optional record date, stored in SQLite with an
 * auto-incremented Id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TELRETIA.Portable.DTO
{
    public class DispatchCallInfoNote
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public int? fk_DispatchCallId { get; set; }
        public string Note { get; set; }
        public DateTime? NoteRecordDate { get; set; }
    }
}
