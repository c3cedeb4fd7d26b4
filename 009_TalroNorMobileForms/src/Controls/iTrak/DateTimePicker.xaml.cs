/*
 * A composite control keeps one nullable bindable DateTime in step with a separate date picker and
 * time picker. An edit in either child rebuilds the value from the picked day plus the time of
 * day. A change to the value is pushed back into both children while a flag makes their handlers
 * ignore the resulting events, so the two directions do not feed each other. Optional lower and
 * upper limits are enforced both when the value is set and when a limit changes. Display formats
 * come from user settings, read through a replaceable factory before the XAML is loaded.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Controls;
using TELRETIA.Mobile.Core.Services.iTrak;
using TELRETIA.Portable.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.iTrak
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DateTimePicker
    {
        /// <summary>
        /// Called on every construction, so replacing it changes where later pickers get their
        /// formats.
        /// </summary>
        public static Func<IUserData> UserDataFactory { get; set; } = Common.Mobile.Core.Utilities.DI.Get<IUserData>;

        /// <summary>
        /// The default is evaluated once, when the static field is initialised, so every picker
        /// that keeps the default shares that moment rather than its own creation time.
        /// </summary>
        public static readonly BindableProperty DateTimeProperty =
            BindableProperty.Create(nameof(DateTime), typeof(DateTime?), typeof(DateTimePicker), defaultValue: System.DateTime.Now,
                defaultBindingMode: BindingMode.TwoWay, coerceValue: HandleDateTimeCoerce,
                propertyChanged: HandleDateTimeChanged);

        public DateTime? DateTime
        {
            get => (DateTime?)GetValue(DateTimeProperty);
            set => SetValue(DateTimeProperty, value);
        }

        /// <summary>
        /// True only while HandleDateTimeChanged writes into the child pickers, so the selection
        /// handlers skip the events those writes raise.
        /// </summary>
        private bool _internalChange;

        public static readonly BindableProperty MustBeLessThanDateProperty =
            BindableProperty.Create(nameof(MustBeLessThanDate), typeof(DateTime?), typeof(DateTimePicker), null, propertyChanged: ValidateDate);
        public DateTime? MustBeLessThanDate
        {
            get => (DateTime?)GetValue(MustBeLessThanDateProperty);
            set => SetValue(MustBeLessThanDateProperty, value);
        }

        public static readonly BindableProperty MustBeGreaterThanDateProperty =
            BindableProperty.Create(nameof(MustBeGreaterThanDate), typeof(DateTime?), typeof(DateTimePicker), null, propertyChanged: ValidateDate);

        public DateTime? MustBeGreaterThanDate
        {
            get => (DateTime?)GetValue(MustBeGreaterThanDateProperty);
            set => SetValue(MustBeGreaterThanDateProperty, value);
        }

        private static string _dateFormat;
        private static string _timeFormat;

        public DateTimePicker()
        {
            // Formats are read before the child pickers exist, so the static fields are already
            // filled when any handler applies them.
            SetFormats();
            InitializeComponent();
        }

        private void HandleDateSelected(object sender, DateChangedEventArgs e)
        {
            if (!_internalChange)
            {
                DatePicker.Format = _dateFormat;
                // The picked day is taken at midnight and the time picker's time is added, so a
                // day with time 14:30 becomes that day at 14:30.
                DateTime = e.NewDate.Date.Add(TimePicker.Time);
            }
        }

        private void HandleTimeSelected(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NullableTimePicker.Time))
            {
                if (!_internalChange)
                {
                    // A null value leaves the date picker on DateTime.MinValue, so choosing only a
                    // time anchors it to today instead.
                    if (DateTime == null)
                    {
                        DatePicker.Date = System.DateTime.Today;
                    }
                    DatePicker.Format = _dateFormat;
                    TimePicker.Format = _timeFormat;
                    DateTime = DatePicker.Date.Date.Add(TimePicker.Time);

                }
            }
        }

        /// <summary>
        /// Formats are static and are read again for each new picker; if the user settings are
        /// null, the formats from an earlier read are kept. UserDataFactory gives the registered iTrak
        /// user data unless replaced.
        /// </summary>
        private static void SetFormats()
        {
            var userSettings = UserDataFactory().GetUserSettings();

            if (userSettings != null)
            {
                _dateFormat = userSettings.DateFormat;
                _timeFormat = userSettings.TimeFormat;
            }
        }

        private static object HandleDateTimeCoerce(BindableObject bindable, object value)
        {
            var date = value as DateTime?;
            var picker = bindable as DateTimePicker;

            if (picker == null || !date.HasValue)
            {
                return value;
            }

            // Equal values pass, so both limits are inclusive; an out-of-range value is refused by
            // returning the current value.
            if (picker.MustBeGreaterThanDate.HasValue && date < picker.MustBeGreaterThanDate || picker.MustBeLessThanDate.HasValue && date > picker.MustBeLessThanDate)
            {
                // Returning the unchanged value raises no change, so without this call the
                // children would keep showing the rejected entry.
                HandleDateTimeChanged(picker, picker.DateTime, picker.DateTime);
                return picker.DateTime;
            }
            return date;
        }

        /// <summary>
        /// A limit moved past the value brings the value to the limit.
        /// </summary>
        private static void ValidateDate(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (DateTimePicker)bindable;
            var date = picker.DateTime;
            if (!date.HasValue)
            {
                return;
            }

            // Assigning the limit goes through coercion, which accepts it because equality is
            // allowed.
            if (picker.MustBeGreaterThanDate.HasValue && date < picker.MustBeGreaterThanDate)
            {
                picker.DateTime = picker.MustBeGreaterThanDate;
            }
            else if (picker.MustBeLessThanDate.HasValue && date > picker.MustBeLessThanDate)
            {
                picker.DateTime = picker.MustBeLessThanDate;
            }
        }

        private static void HandleDateTimeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DateTime? newDate = (DateTime?)newValue;
            var picker = (DateTimePicker)bindable;

            try
            {
                picker._internalChange = true;
                picker.DatePicker.Format = _dateFormat;
                picker.TimePicker.Format = _timeFormat;
                if (newDate == null)
                {
                    // A null value is shown as the minimum date at midnight rather than left
                    // blank.
                    picker.DatePicker.Date = System.DateTime.MinValue;
                    picker.TimePicker.Time = TimeSpan.FromHours(0);
                }
                else
                {
                    picker.DatePicker.Date = newDate.Value.Date;
                    picker.TimePicker.Time = newDate.Value.TimeOfDay;
                }
            }
            finally
            {
                // Resetting in finally keeps the selection handlers working even if writing to a
                // child picker throws.
                picker._internalChange = false;
            }
        }
    }
}
