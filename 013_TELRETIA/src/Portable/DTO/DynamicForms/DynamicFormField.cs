/*
 * Defines one field of a dynamic form, keyed by DynamicFormFieldId, with its type, label, integer
 * Order, required flag and default value. DropdownValues starts empty and is excluded from the
 * SQLite mapping.
 */
using TELRETIA.Common.Enums;
using System;
using System.Collections.Generic;
using SQLite;

namespace TELRETIA.Portable.DTO.DynamicForms
{
    public class DynamicFormField
    {
        [PrimaryKey]
        public int DynamicFormFieldId { get; set; }

        public int DynamicFormId { get; set; } //fk DynamicForm.DynamicFormId
        public DynamicFormFieldType FieldType { get; set; }
        public string Label { get; set; }
        public int Order { get; set; }
        public bool IsRequired { get; set; }
        public string DefaultValue { get; set; }
        public bool IsInactive { get; set; }

        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }

        [Ignore]
        public List<DynamicFormFieldDropdownValue> DropdownValues { get; set; } = new List<DynamicFormFieldDropdownValue>();
    }
}
