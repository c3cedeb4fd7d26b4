/*
 * Contact entry for a dispatch call, stored in SQLite with an auto-incremented Id.
 */
using System.ComponentModel.DataAnnotations;

namespace TELRETIA.Portable.DTO
{
    public class DispatchCallInfoContact
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public int fk_DispatchCallId { get; set; }
        public string ContactType { get; set; }
        public string ContactName { get; set; }
        public string ContactPhoneNumber { get; set; }
        /// <summary>
        /// fk_EntityId is non-nullable, so it reads 0 when unset.
        /// </summary>
        public int fk_EntityId { get; set; }
    }
}
