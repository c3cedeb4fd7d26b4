/*
 * Keeps the label's text in step with three bindable properties. A change to any of them runs the
 * same handler, which reads all three current values, so they can be set in any order. Each run
 * replaces the text with GroupDateFormat.Format's result for the group.
 */
using System;
using TalroNor.Mobile.Forms.Models;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls
{
    /// <summary>
    /// Shows a date and time in its group's format; empty when there is no date.
    /// </summary>
    public class DateTimeGroupFormatLabel : Label
    {
        public static readonly BindableProperty DateProperty =
            BindableProperty.Create(nameof(Date), typeof(DateTime?), typeof(DateTimeGroupFormatLabel), null, propertyChanged: HandleChanged);

        /// <summary>
        /// Until a group is bound this stays -1, and that value is passed to GroupDateFormat.Format
        /// unchanged.
        /// </summary>
        public static readonly BindableProperty GroupIdProperty =
            BindableProperty.Create(nameof(GroupId), typeof(int), typeof(DateTimeGroupFormatLabel), -1, propertyChanged: HandleChanged);

        public static readonly BindableProperty IsUtcToLocalTimeProperty =
            BindableProperty.Create(nameof(IsUtcToLocalTime), typeof(bool), typeof(DateTimeGroupFormatLabel), false, propertyChanged: HandleChanged);

        public DateTime? Date
        {
            get => (DateTime?)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public int GroupId
        {
            get => (int)GetValue(GroupIdProperty);
            set => SetValue(GroupIdProperty, value);
        }

        /// <summary>
        /// When set, the date is taken as UTC and shown in the device's time zone.
        /// </summary>
        public bool IsUtcToLocalTime
        {
            get => (bool)GetValue(IsUtcToLocalTimeProperty);
            set => SetValue(IsUtcToLocalTimeProperty, value);
        }

        private static void HandleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (DateTimeGroupFormatLabel)bindable;
            // A null date stays null. ToLocalTime treats a value of unspecified kind as UTC, so
            // 12:00 becomes 14:00 on a UTC+2 device.
            var date = label.IsUtcToLocalTime ? label.Date?.ToLocalTime() : label.Date;

            label.Text = GroupDateFormat.Format(date, label.GroupId);
        }
    }
}
