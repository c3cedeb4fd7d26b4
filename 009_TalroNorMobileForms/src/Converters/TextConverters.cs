using System;
using System.Globalization;
using System.Linq;
using Common.Mobile.Forms.Controls;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// Text shown in capitals; what is typed back is stored in capitals too.
    /// </summary>
    public class ToUpperCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value as string)?.ToUpper() ?? value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (value as string)?.ToUpper() ?? value;
    }

    /// <summary>
    /// Text shown without its leading and trailing blanks.
    /// </summary>
    public class TrimConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value as string)?.Trim() ?? value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>
    /// Text shown without the parameter's text (e.g. a pick list's " - Select -" placeholder).
    /// </summary>
    public class ReplaceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = parameter as string;
            return value is string s && !string.IsNullOrEmpty(text) ? s.Replace(text, string.Empty) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A long text cut to its first hundred characters, for lists.
    /// </summary>
    public class ShortenTextConverter : IValueConverter
    {
        const int MaxLength = 100;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string s && s.Length > MaxLength ? s.Substring(0, MaxLength) + "..." : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Keeps the digits of a number typed or shown.
    /// </summary>
    public class OnlyNumbersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Digits(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Digits(value);

        static object Digits(object value) => value is string s ? new string(s.Where(char.IsDigit).ToArray()) : value;
    }

    /// <summary>
    /// A phone number shown as (555) 555-0100 or 555-0100 when it has ten or seven digits; other
    /// text is shown as it is.
    /// </summary>
    public class PhoneNumberFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string text))
            {
                return value;
            }

            var digits = new string(text.Where(char.IsDigit).ToArray());
            switch (digits.Length)
            {
                case 10:
                    return $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}";
                case 7:
                    return $"{digits.Substring(0, 3)}-{digits.Substring(3)}";
                default:
                    return text;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A UTC date and time shown in the device's time zone.
    /// </summary>
    public class ToLocalTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime date ? date.ToLocalTime().ToString(culture) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A pick list's choice shown as its text.
    /// </summary>
    public class AutoCompleteObjectConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value as AutoCompleteObject)?.AutoCompleteObjectText ?? value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
