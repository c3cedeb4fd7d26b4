/*
 * HDictionaryRow is one dictionary entry with its value, full string and abbreviation. It also has
 * nullable Left, Right, ParentID and ChildLevel numbers, notes, and an inactive flag.
 */
namespace TELRETIA.Dto
{
    public class HDictionaryRow
    {
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public int Id { get; set; }
        public string Value { get; set; }
        public int? Left { get; set; }
        public int? Right { get; set; }
        public string FullString { get; set; }
        public string Abbreviation { get; set; }
        public int? ParentID { get; set; }
        public string Notes { get; set; }
        public int? ChildLevel { get; set; }
    }
}
