using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// Shows a dynamic form field's state from its DataText: the phone field holds "True" once the
    /// number was called, the media field holds its media once one is attached. The converters
    /// below give the status glyph's style, the button's style or the button's colour.
    /// </summary>
    public abstract class DoneStatusConverter : IValueConverter
    {
        /// <summary>
        /// When set, only "True" counts as done; else any text does.
        /// </summary>
        protected virtual bool DoneOnlyWhenTrue => false;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            var done = DoneOnlyWhenTrue
                ? bool.TryParse(text, out var flag) && flag
                : !string.IsNullOrWhiteSpace(text);
            return Convert(done);
        }

        protected abstract object Convert(bool done);

        protected static object Resource(string key) => Application.Current.Resources[key];

        /// <summary>
        /// The font-icon label showing a check when done, an empty circle otherwise.
        /// </summary>
        protected static Style StatusLabelStyle(bool done)
        {
            return new Style(typeof(Label))
            {
                BasedOn = (Style)Resource("FontAwesomeLabel"),
                Setters =
                {
                    new Setter { Property = Label.TextProperty, Value = Resource(done ? "FaCheck" : "FaCircleThin") },
                    new Setter { Property = Label.TextColorProperty, Value = Resource(done ? "IsCompletedStatus" : "MelberelGrayColor") },
                },
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class FaLabelStatusConverter : DoneStatusConverter
    {
        protected override bool DoneOnlyWhenTrue => true;

        protected override object Convert(bool done) => StatusLabelStyle(done);
    }

    public class CalledStatusToStyleConverter : DoneStatusConverter
    {
        protected override bool DoneOnlyWhenTrue => true;

        protected override object Convert(bool done) => Resource(done ? "DefaultEnabledButton" : "PrimaryButton");
    }

    public class FaLabelDigitalMediaConverter : DoneStatusConverter
    {
        protected override object Convert(bool done) => StatusLabelStyle(done);
    }

    public class DigitalMediaToStyleConverter : DoneStatusConverter
    {
        protected override object Convert(bool done) => Resource(done ? "DefaultButtonBackgroundColor" : "PrimaryButtonBackgroundColor");
    }
}
