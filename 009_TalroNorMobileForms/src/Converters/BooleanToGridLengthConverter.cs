using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// A row shown or hidden by a flag: the parameter "85,0,0" gives the length when true, the
    /// length when false and the unit (GridUnitType as a number: 0 absolute, 1 star, 2 auto), or
    /// an OnIdiom of such text (the dashboards' row heights).
    /// </summary>
    public class BooleanToGridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var parts = ((parameter is OnIdiom<string> onIdiom ? onIdiom : parameter?.ToString()) ?? "1,0,1").Split(',');
            var length = value is bool flag && flag ? parts[0] : (parts.Length > 1 ? parts[1] : "0");
            var unit = parts.Length > 2 ? (GridUnitType)int.Parse(parts[2], CultureInfo.InvariantCulture) : GridUnitType.Absolute;
            return new GridLength(double.Parse(length, CultureInfo.InvariantCulture), unit);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
