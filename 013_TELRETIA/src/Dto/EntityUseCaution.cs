/*
 * EntityUseCaution is a caution note tied to an entity id and a caution type id. sqlite-net stores
 * it in a table named after the class.
 */
using SQLite;

namespace TELRETIA.Dto
{
    public class EntityUseCaution
    {
        [PrimaryKey, AutoIncrement]
        public int? SqliteId { get; set; }

        public int? ParentSqliteId { get; set; }
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        /// <summary>
        /// These ints are not nullable, so each one reads 0 until assigned.
        /// </summary>
        public int Recorder { get; set; }
        public int ID { get; set; }
        public int EntityId { get; set; }
        public int CautionTypeId { get; set; }
        public string Note { get; set; }
    }
}
