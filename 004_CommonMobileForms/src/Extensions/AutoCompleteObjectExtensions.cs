using Common.Mobile.Forms.Controls;

namespace Common.Mobile.Forms.Extensions
{
    /// <summary>
    /// A pick-list choice as a record field: a choice with no record (null, or an id below 1)
    /// gives the fallback id, or no text.
    /// </summary>
    public static class AutoCompleteObjectExtensions
    {
        public static int? ToNullableAutoCompleteObjectId(this AutoCompleteObject value, int? valueWhenNone = null)
        {
            return value != null && value.AutoCompleteObjectId > 0 ? value.AutoCompleteObjectId : valueWhenNone;
        }

        public static string ToNullableAutoCompleteObjectText(this AutoCompleteObject value)
        {
            return value != null && value.AutoCompleteObjectId > 0 ? value.AutoCompleteObjectText : null;
        }
    }
}
