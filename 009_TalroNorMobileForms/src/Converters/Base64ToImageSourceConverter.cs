/*
 * Decodes base64 text into an image source. Null, non-string or blank input gives null.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// A picture held as base64 text becomes an image source; no text, no image.
    /// </summary>
    public class Base64ToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string base64) || string.IsNullOrWhiteSpace(base64))
            {
                return null;
            }

            // Text that is not valid base64 throws FormatException here.
            var bytes = System.Convert.FromBase64String(base64);
            // The bytes are decoded once. Each stream request gets a new MemoryStream over them,
            // so the image can be loaded again.
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
