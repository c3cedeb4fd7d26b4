/*
 * A Xamarin.Forms picker offering four fixed look-back ranges; choosing one writes a start and end
 * time into two two-way bindable properties. The constructor fills the item list and attaches one
 * handler to a platform-specific event: Unfocused on iOS, SelectedIndexChanged on Android. The
 * handler maps the selected text to a range ending now, shows that text as the title, then clears
 * the selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls.iTrak
{
    [ExcludeFromCodeCoverage]
    public class QuickITrakDateTimePicker : Picker
    {
        /// <summary>
        /// The DateTime.Now default is read once, when the static field is created, so it is shared
        /// by every instance rather than taken per instance.
        /// </summary>
        public static readonly BindableProperty StartDateTimeProperty =
            BindableProperty.Create(nameof(StartDateTime), typeof(DateTime), typeof(QuickITrakDateTimePicker), 
                DateTime.Now, BindingMode.TwoWay);

        public static readonly BindableProperty EndDateTimeProperty =
            BindableProperty.Create(nameof(EndDateTime), typeof(DateTime), typeof(QuickITrakDateTimePicker), 
                DateTime.Now, BindingMode.TwoWay);

        private const string Past8Hours = "Past 8 Hours";
        private const string Past24Hours = "Past 24 Hours";
        private const string Past7Days = "Past 7 Days";
        private const string Past30Days = "Past 30 Days";

        public DateTime StartDateTime
        {
            get
            {
                return (DateTime)GetValue(StartDateTimeProperty);
            }
            set
            {
                SetValue(StartDateTimeProperty, value);
            }
        }
        public DateTime EndDateTime
        {
            get
            {
                return (DateTime)GetValue(EndDateTimeProperty);
            }
            set
            {
                SetValue(EndDateTimeProperty, value);
            }
        }

        public QuickITrakDateTimePicker()
        {
            Title = "- Select -";
            ItemsSource = new List<string>
            {
                Past8Hours,
                Past24Hours,
                Past7Days,
                Past30Days
            };
            // Any other platform gets no handler, so picking an item there changes neither the
            // range nor the title.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    Unfocused += QuickDateTimeCommandChanged;
                    break;
                case Device.Android:
                    SelectedIndexChanged += QuickDateTimeCommandChanged;
                    break;
            }

            // On Android the handler is already attached, so this selection runs it at once and
            // sets the 24-hour range and title during construction; on iOS they wait for the first
            // unfocus.
            SetValue(SelectedItemProperty, Past24Hours);
        }

        private void QuickDateTimeCommandChanged(object sender, EventArgs e)
        {
            var picker = (QuickITrakDateTimePicker)sender;
            var item = (string)picker.SelectedItem;
            switch (item)
            {
                case Past8Hours:
                    StartDateTime = DateTime.Now.AddHours(-8);
                    EndDateTime = DateTime.Now;
                    Title = Past8Hours;
                    break;
                case Past24Hours:
                    // For example, at 14:00 the start becomes 14:00 on the previous day.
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
                default:
                    break;
            }

            // On Android, clearing the selection raises SelectedIndexChanged again; the null item
            // falls to the default case and leaves the range untouched.
            picker.SelectedItem = null;
        }
    }
}
