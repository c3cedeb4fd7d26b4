/*
 * Converts a byte count to megabytes for display. It does this one way only: converting back
 * throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// A size in bytes shown in megabytes.
    /// </summary>
    public class BytesToMegabytesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The divisor is 1024 × 1024 = 1,048,576, so 5,242,880 gives 5.0. A null value gives
            // 0d rather than null, so the target always gets a number.
            return value == null ? 0d : System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / (1024 * 1024);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
