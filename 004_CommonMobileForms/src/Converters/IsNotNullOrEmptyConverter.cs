using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Converters
{
    /// <summary>
    /// True when the value holds something: a non-blank text, a non-empty list or any other
    /// non-null value.
    /// </summary>
    public class IsNotNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case null:
                    return false;
                case string text:
                    return !string.IsNullOrWhiteSpace(text);
                case IEnumerable items:
                    return items.GetEnumerator().MoveNext();
                default:
                    return true;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
