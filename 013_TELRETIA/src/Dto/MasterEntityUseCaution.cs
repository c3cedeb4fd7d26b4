/*
 * Caution note for a master name, stored in SQLite under SqliteId, an auto-increment key that
 * SQLite assigns on insert and that is kept separate from the ID field.
 */
using SQLite;

namespace TELRETIA.Dto
{
   public class MasterEntityUseCaution
   {
      [PrimaryKey]
      [AutoIncrement]
      public int? SqliteId { get; set; }
      public int? ParentSqliteId { get; set; }
      public bool? IsInactive { get; set; }
      public string RecordDate { get; set; }
      public int ? Recorder { get; set; }
      public int ID { get; set; }
      public int? MasterNameId { get; set; }
      public int? CautionTypeId { get; set; }
      public string Note { get; set; }
      public int? EntityUseCautionId { get; set; }
   }
}
