/*
 * One selectable value for a dropdown form field, keyed by its own id and linked through
 * DynamicFormFieldId, with an inactive flag.
 */
using System;
using SQLite;

namespace TELRETIA.Portable.DTO.DynamicForms
{
    public class DynamicFormFieldDropdownValue
    {
        [PrimaryKey]
        public int DynamicFormFieldDropdownValueId { get; set; }
        public int DynamicFormFieldId { get; set; }
        public string Value { get; set; }

        public bool IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
    }
}
