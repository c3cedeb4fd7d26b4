using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// True for a number above zero (a list with items); Inverse gives true for zero or less (an
    /// empty list, whose "no records" text is then shown).
    /// </summary>
    public class IsBiggerThanZeroConverter : IValueConverter
    {
        public bool Inverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var biggerThanZero = value != null && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) > 0;
            return biggerThanZero != Inverse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
