/*
 * FieldDefField defines one form field: its display name, control id and type, page, and default
 * visibility and required flags. It also has an in-memory list of per-group overrides that
 * sqlite-net does not store.
 */
using SQLite;
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    public class FieldDefField
    {
        /// <summary>
        /// The key is not auto-incremented, so every row must be given its own Id before insert. A
        /// repeated Id breaks the primary key.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public string DisplayName { get; set; }
        public string ControlId { get; set; }
        public int ControlType { get; set; }
        public bool IsAlwaysVisible { get; set; }
        public bool IsAlwaysRequired { get; set; }
        public int FieldDefPageId { get; set; }
        public bool? IsInactive { get; set; }
        public bool? IsMobile { get; set; }
        public bool? IsDefaultRequired { get; set; }
        /// <summary>
        /// The group mappings are not initialised and stay null until filled.
        /// </summary>
        [Ignore]
        public List<FieldDefGroupMapping> FieldDefGroupMappings { get; set; }
    }
}
