/*
 * Describes a configurable form keyed by DynamicFormId. Fields starts as an empty list and is
 * excluded from the SQLite mapping, so it is never null but is not saved with the form row.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace TELRETIA.Portable.DTO.DynamicForms
{
    public class DynamicForm
    {
        [PrimaryKey]
        public int DynamicFormId { get; set; }

        public int? GroupId { get; set; }
        public string Title { get; set; }
        public bool IsInactive { get; set; }
        public bool IsRequired { get; set; }

        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }

        [Ignore]
        public List<DynamicFormField> Fields { get; set; } = new List<DynamicFormField>();

    }
}
