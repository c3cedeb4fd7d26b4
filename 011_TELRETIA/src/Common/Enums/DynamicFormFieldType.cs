/*
 * Field kinds a dynamic form can hold, numbered 1 to 8 from Text through DigitalMedia.
 */
namespace TELRETIA.Common.Enums
{
    public enum DynamicFormFieldType
    {
        Text = 1,
            
        Checkbox = 2,

        Dropdown = 3,

        Textarea = 4,

        RadioButton = 5,

        PhoneNumber = 6,

        ESignature = 7,

        DigitalMedia = 8
    }
}
