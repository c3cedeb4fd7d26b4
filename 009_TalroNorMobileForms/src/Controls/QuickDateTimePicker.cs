/*
 * Presents five preset time ranges in a picker and, when one is chosen, writes its bounds to the
 * two-way StartDateTime and EndDateTime properties. On iOS the choice is applied when the picker
 * loses focus; on Android it is applied when the selected index changes. On other platforms no
 * handler is attached, so picking a preset changes nothing. After applying a preset, the handler
 * shows its label as the Title and clears the selection so the picker displays that title.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class QuickDateTimePicker : Picker
    {
        /// <summary>
        /// These strings are both the picker items and the switch labels, so each pair must stay
        /// identical or a choice will match no case.
        /// </summary>
        const string Today = "Today";
        const string Yesterday = "Yesterday";
        const string Past24Hours = "Past 24 Hours";
        const string Past7Days = "Past 7 Days";
        const string Past30Days = "Past 30 Days";

        /// <summary>
        /// DateTime.Now here is read once, when the static field is initialised, so every instance
        /// defaults to that same moment.
        /// </summary>
        public static readonly BindableProperty StartDateTimeProperty = BindableProperty.Create("StartDateTime", typeof(DateTime), typeof(QuickDateTimePicker), DateTime.Now, BindingMode.TwoWay);
        public static readonly BindableProperty EndDateTimeProperty = BindableProperty.Create("EndDateTime", typeof(DateTime), typeof(QuickDateTimePicker), DateTime.Now, BindingMode.TwoWay);

        public DateTime StartDateTime
        {
            set { SetValue(StartDateTimeProperty, value); }
            get { return (DateTime)GetValue(StartDateTimeProperty); }
        }
        public DateTime EndDateTime
        {
            set { SetValue(EndDateTimeProperty, value); }
            get { return (DateTime)GetValue(EndDateTimeProperty); }
        }

        public QuickDateTimePicker()
        {
            Title = "- Select -";
            ItemsSource = new List<string>() { Today, Yesterday, Past24Hours, Past7Days, Past30Days };

            if (Device.RuntimePlatform == Device.iOS)
                Unfocused += QuickDateTimeCommandChanged;
            else if (Device.RuntimePlatform == Device.Android)
                SelectedIndexChanged += QuickDateTimeCommandChanged;
        }

        void QuickDateTimeCommandChanged(object sender, EventArgs e)
        {
            // The handler is attached only to this picker's own events, so the sender is always
            // this instance.
            var picker = (QuickDateTimePicker)sender;
            var currentItem = picker.SelectedItem;

            switch ((string)currentItem)
            {
                case Today:
                    // Today runs from midnight to one second before the next midnight, for example
                    // 00:00:00 to 23:59:59 of the current day.
                    EndDateTime = DateTime.Today.AddDays(1).AddSeconds(-1);
                    StartDateTime = DateTime.Today;
                    Title = Today;
                    break;
                case Yesterday:
                    // Yesterday covers 00:00:00 of the previous day up to 23:59:59 of that day,
                    // which is one second before today's midnight.
                    StartDateTime = DateTime.Today.AddDays(-1);
                    EndDateTime = DateTime.Today.AddSeconds(-1);
                    Title = Yesterday;
                    break;
                case Past24Hours:
                    // The rolling ranges read DateTime.Now separately for the start and the end,
                    // so each range ends at the moment of selection.
                    StartDateTime = DateTime.Now.AddDays(-1);
                    EndDateTime = DateTime.Now;
                    Title = Past24Hours;
                    break;
                case Past7Days:
                    StartDateTime = DateTime.Now.AddDays(-7);
                    EndDateTime = DateTime.Now;
                    Title = Past7Days;
                    break;
                case Past30Days:
                    StartDateTime = DateTime.Now.AddDays(-30);
                    EndDateTime = DateTime.Now;
                    Title = Past30Days;
                    break;
            }

            // A null selection matches no case above, so a handler run that this reset triggers
            // changes no dates.
            picker.SelectedItem = null;
        }
    }
}
