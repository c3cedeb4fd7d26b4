/*
 * Links a location to a dynamic form under a name, keyed by LocationDynamicFormId, with an
 * inactive flag and a recorder stamp.
 */
using System;
using SQLite;

namespace TELRETIA.Portable.DTO.DynamicForms
{
    public class LocationDynamicForm
    {
        [PrimaryKey]
        public int LocationDynamicFormId { get; set; }
        public int LocationId { get; set; }
        public int DynamicFormId { get; set; }
        public string Name { get; set; }
        public bool IsInactive { get; set; }

        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
    }
}
