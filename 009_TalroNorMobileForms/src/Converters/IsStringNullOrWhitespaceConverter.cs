using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// True for a blank text; the parameter "True" turns it round (true when the text has content).
    /// </summary>
    public class IsStringNullOrWhitespaceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isBlank = string.IsNullOrWhiteSpace(value as string);
            var inverse = bool.TryParse(parameter?.ToString(), out var flag) && flag;
            return isBlank != inverse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
