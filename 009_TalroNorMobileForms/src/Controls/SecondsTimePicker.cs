/*
 * Shows a TimeSpan as text in a picker that holds a single item, so a duration can be displayed
 * with its seconds. Changing Time rewrites that item from the value, using Format when one is set,
 * and selects it again. Changing Format reruns the same step with the current Time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class SecondsTimePicker : Picker
    {
        public static readonly BindableProperty TimeProperty = BindableProperty.Create("Time", typeof(TimeSpan), typeof(SecondsTimePicker), TimeSpan.Zero,
            BindingMode.TwoWay, propertyChanged: OnSelectedTimePropertyChanged);

        public static readonly BindableProperty FormatProperty = BindableProperty.Create("Format", typeof(string), typeof(SecondsTimePicker), string.Empty,
            BindingMode.TwoWay, propertyChanged: OnFormatPropertyChanged);

        public TimeSpan Time
        {
            get => (TimeSpan)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        public bool IsNull { get; set; }

        public string Format
        {
            get => (string)GetValue(FormatProperty);
            set => SetValue(FormatProperty, value);
        }

        public SecondsTimePicker()
        {
            // The property-changed callbacks overwrite Items[0], so this single item has to exist
            // and is the only entry the picker holds.
            Items.Add("00:00:00");
            SelectedIndex = 0;
            Time = TimeSpan.Zero;
        }

        static void OnSelectedTimePropertyChanged(BindableObject bindable, object value, object newValue)
        {
            var timepicker = (SecondsTimePicker)bindable;
            // Without a Format, TimeSpan.ToString gives "hh:mm:ss", for example 01:02:03, and adds a day part such
            // as 1.00:00:00 when the value is 24 hours or more.
            var time = (TimeSpan)newValue;
            // Format is a custom TimeSpan format string, in which literal colons must be escaped,
            // as in @"hh\:mm\:ss"; a format string that is not valid makes ToString throw a
            // FormatException.
            timepicker.Items[0] = string.IsNullOrEmpty(timepicker.Format) ? time.ToString() : time.ToString(timepicker.Format);
            // Index 0 is selected again so the picker shows the rewritten item.
            timepicker.SelectedIndex = 0;
        }

        static void OnFormatPropertyChanged(BindableObject bindable, object value, object newValue)
        {
            // Passing the current Time as the new value rebuilds the item text with the new
            // Format.
            OnSelectedTimePropertyChanged(bindable, null, ((SecondsTimePicker)bindable).Time);
        }
    }
}
