/*
 * Formats the time elapsed since a bound DateTime as a short age label such as "5min", "2hr 5min"
 * or "3d 4hr", and null gives an empty string. ConvertBack parses a string back into a DateTime
 * and returns null when the string is empty or unparsable.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prirotix.Mobile.Forms.Converters
{
    public class TimeSpanFromDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // A non-null value that is not a DateTime throws InvalidCastException at this cast.
            var dateValue = (DateTime)value;
            var dateTimeUtcNow = DateTime.Now;
            var result = dateTimeUtcNow.Subtract(dateValue);

            var returnValue = string.Format("{0}min", result.Minutes);
            if (result.Hours > 0)
            {
                returnValue = string.Format("{0}hr {1}min", result.Hours, result.Minutes);
            }

            // Days replace the earlier text and drop the minutes: 1 day 0 hr 30 min gives "1d",
            // and 1 day 2 hr 10 min gives "1d 2hr".
            if (result.Days > 0)
            {
                if (result.Hours > 0)
                {
                    returnValue = string.Format("{0}d {1}hr", result.Days, result.Hours);
                }
                else
                {
                    returnValue = string.Format("{0}d", result.Days);
                }
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var str = value as string;

            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            if (DateTime.TryParse(str, out DateTime result))
            {
                return result;
            }

            return null;
        }
    }
}
