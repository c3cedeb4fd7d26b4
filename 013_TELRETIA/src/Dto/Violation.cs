/*
 * Holds one violation record with a name, description, optional fine amount and the tree-position
 * fields that go with ITreeNode, keyed by Id for SQLite.
 */
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Dto
{
    public class Violation : ITreeNode
    {
        [PrimaryKey]
        public int? Id { get; set; }
        public bool? IsInactive { get; set; }
        /// <summary>
        /// RecordDate is kept as a string, not a DateTime.
        /// </summary>
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal? FineAmount { get; set; }
        public int? left { get; set; }
        public int? right { get; set; }
        public string FullString { get; set; }
        public string Abbreviation { get; set; }
        public int? ParentID { get; set; }
        public int? ChildLevel { get; set; }
        public string NodePath { get; set; }
    }
}
