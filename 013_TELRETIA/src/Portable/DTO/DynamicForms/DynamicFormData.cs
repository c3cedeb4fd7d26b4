/*
 * Holds entered form answers and their attachments. DynamicFormData is one answer row keyed in
 * column "id". It points at its form, its field and, optionally, a dropdown value id, with free
 * text in DataText and the field type stored beside it. DynamicFormDataDigitalMedia tags
 * attachments as ItemType.DynamicFormFieldDataImage and references the answer row through a string
 * ParentId. Its Clone passes a new instance to the base so copies keep this type.
 */
using Newtonsoft.Json;
using TELRETIA.Common.Enums;
using SQLite;

namespace TELRETIA.Portable.DTO.DynamicForms
{
    [JsonObject(Title = "DynamicFormDataTable")]
    public class DynamicFormData : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "DynamicFormDataTable";

        [Column("id")]
        public int DynamicFormDataId { get; set; }
        public int DynamicFormId { get; set; } //fk DynamicForm.DynamicFormId
        public int DynamicFormFieldId { get; set; }//fk DynamicFormField.DynamicFormFieldId
        public int? DynamicFormFieldDropdownValueId { get; set; } //fk to dropdownvalue
        public string DataText { get; set; }
        public DynamicFormFieldType FieldType { get; set; }

    }
}

namespace TELRETIA.Portable.DTO.DynamicForms
{
    [JsonObject(Title = "DynamicFormDataDigitalMediaTable")]
    public class DynamicFormDataDigitalMedia : DigitalMediaBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "DynamicFormDataDigitalMediaTable";

        public DynamicFormDataDigitalMedia()
        {
            ItemTypeId = (int)ItemType.DynamicFormFieldDataImage;
        }

        [Melberel.DataSync.Core.Reference(typeof(DynamicFormData), nameof(DynamicFormData.DynamicFormDataId))]
        public override string ParentId { get; set; }

        public override DigitalMediaBase Clone()
        {
            return Clone(new DynamicFormDataDigitalMedia());
        }
    }
}
