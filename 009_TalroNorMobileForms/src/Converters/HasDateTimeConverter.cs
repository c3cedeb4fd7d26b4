using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// True when a date is set (neither null nor the empty date); Inverse gives the opposite.
    /// </summary>
    public class HasDateTimeConverter : IValueConverter
    {
        public bool Inverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var hasDate = value is DateTime date && date != DateTime.MinValue;
            return hasDate != Inverse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
