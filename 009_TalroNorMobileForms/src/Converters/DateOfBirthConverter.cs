using System;
using System.Globalization;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// A date of birth (first value) in the date part of its group's format (second value, -1 when
    /// there is none); with the parameter "true" it is captioned, for lists that show no caption.
    /// No date gives no text.
    /// </summary>
    public class DateOfBirthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0 || !(values[0] is DateTime dateOfBirth) || dateOfBirth == DateTime.MinValue)
            {
                return string.Empty;
            }

            var groupId = values.Length > 1 && values[1] is int id ? id : -1;
            var formats = ZenmerelMobileSession.GroupDateTimeFormatDict;
            string format = null;
            if (formats != null && !formats.TryGetValue(groupId, out format))
            {
                formats.TryGetValue(-1, out format);
            }

            var text = string.IsNullOrWhiteSpace(format)
                ? dateOfBirth.ToShortDateString()
                : dateOfBirth.ToString(format.Split(' ')[0]);
            return bool.TryParse(parameter as string, out var captioned) && captioned ? "D.O.B.: " + text : text;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
