using System;
using TalroNor.Mobile.Forms.Util;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Shows a date in its group's date and time format, as the login read them from the system
    /// settings; the format outside any group (-1) stands in for a group without its own.
    /// </summary>
    internal static class GroupDateFormat
    {
        private const string DefaultFormat = "M/d/yyyy hh:mm tt";

        public static string Format(DateTime? value, int groupId)
        {
            if (!value.HasValue)
                return string.Empty;

            var formats = ZenmerelMobileSession.GroupDateTimeFormatDict;
            string format = null;
            if (formats != null && !formats.TryGetValue(groupId, out format))
                formats.TryGetValue(-1, out format);

            return value.Value.ToString(string.IsNullOrWhiteSpace(format) ? DefaultFormat : format);
        }
    }
}
