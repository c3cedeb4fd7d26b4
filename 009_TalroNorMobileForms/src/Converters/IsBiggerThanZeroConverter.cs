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

    /// <summary>
    /// True for a number above the parameter's (a count of more than one, where there is a choice
    /// to make).
    /// </summary>
    public class IsBiggerThanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) > System.Convert.ToDouble(parameter ?? 0, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
