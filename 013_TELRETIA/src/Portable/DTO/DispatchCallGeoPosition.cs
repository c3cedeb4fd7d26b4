/*
 * Geographic position of a dispatch call, stored in SQLite with an auto-incremented Id.
 */
using System.ComponentModel.DataAnnotations;
using TELRETIA.Dto;

namespace TELRETIA.Portable.DTO
{
    public class DispatchCallGeoPosition : GeoPosition
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public int fk_DispatchCallId { get; set; }
    }
}
