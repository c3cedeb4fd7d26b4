/*
 * Turns a bound boolean into a height request: true gives -1, and false, null or any non-bool
 * value gives 0.
 */
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Prirotix.Mobile.Forms.Converters
{
    public class BooleanToIncidentListHeightRequestConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is bool boolValue && boolValue)
            {
                // Android receives the number as an int, while other platforms receive the same
                // number as a string.
                return DeviceInfo.Platform == DevicePlatform.Android ? -1 : "-1";
            }
                
            return DeviceInfo.Platform == DevicePlatform.Android ? 0 : "0";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
