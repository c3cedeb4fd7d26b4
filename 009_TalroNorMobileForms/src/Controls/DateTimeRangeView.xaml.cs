/*
 * Lets a form edit a start and an end date-time through separate date and time pickers while
 * keeping the start no later than the end. StartDateTime and EndDateTime are bindable properties.
 * Their coerce callbacks reject an out-of-order value by handing back the current one. Their
 * change callbacks push each accepted value into the pickers and mark that side as bounded.
 * StartDate, StartTime, EndDate and EndTime split each value into a date and a time, and rebuild
 * it when one half is written. Changing GroupId reads date and time formats from the system
 * settings for that group and applies them to the pickers.
 */
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Diagnostics.CodeAnalysis;

using Common.Mobile.Core.Utilities;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateTimeRangeView : ContentView
    {
        /// <summary>
        /// This property and the others up to PageId have no callbacks, so setting them only stores
        /// a value; their defaults are true, null and 0.
        /// </summary>
        public static readonly BindableProperty FieldDefViewIsVisibleProperty =
            BindableProperty.Create(
                nameof(FieldDefViewIsVisible),
                typeof(bool),
                typeof(DateTimeRangeView), true
            );

        public static readonly BindableProperty StartDateControlIdProperty =
            BindableProperty.Create(
                nameof(StartDateControlId),
                typeof(string),
                typeof(DateTimeRangeView), null
            );

        public static readonly BindableProperty StartDateDefaultTextProperty =
            BindableProperty.Create(
                nameof(StartDateDefaultText),
                typeof(string),
                typeof(DateTimeRangeView), null
            );

        public static readonly BindableProperty EndDateControlIdProperty =
            BindableProperty.Create(
                nameof(EndDateControlId),
                typeof(string),
                typeof(DateTimeRangeView), null
            );

        public static readonly BindableProperty EndDateDefaultTextProperty =
            BindableProperty.Create(
                nameof(EndDateDefaultText),
                typeof(string),
                typeof(DateTimeRangeView), null
            );

        public static readonly BindableProperty PageIdProperty =
            BindableProperty.Create(
                nameof(PageId),
                typeof(int),
                typeof(DateTimeRangeView), 0
            );

        /// <summary>
        /// Xamarin.Forms does not raise propertyChanged for a default value, so picker formats stay
        /// as declared until GroupId is set to something other than 0.
        /// </summary>
        public static readonly BindableProperty GroupIdProperty =
            BindableProperty.Create(
                nameof(GroupId),
                typeof(int),
                typeof(DateTimeRangeView), 0,
                propertyChanged: HandleGroupChanged
            );

        /// <summary>
        /// DateTime.Now is read once, when the type initializes, so every instance shares that
        /// default. Keeping the default never runs the change callback, so the start side stays
        /// unbounded.
        /// </summary>
        public static readonly BindableProperty StartDateTimeProperty =
            BindableProperty.Create(
                nameof(StartDateTime),
                typeof(DateTime),
                typeof(DateTimeRangeView), DateTime.Now,
                propertyChanged: HandleStartDateTimePropertyChanged,
                coerceValue: HandleStartDateTimeCoerce
            );

        public static readonly BindableProperty EndDateTimeProperty =
            BindableProperty.Create(
                nameof(EndDateTime),
                typeof(DateTime),
                typeof(DateTimeRangeView), DateTime.Now,
                propertyChanged: HandleEndDateTimePropertyChanged,
                coerceValue: HandleEndDateTimeCoerce
            );

        public DateTime StartDateTime
        {
            get { return (DateTime)GetValue(StartDateTimeProperty); }
            // StartDate and StartTime are derived from this value, so they are re-announced here.
            // A binding that calls SetValue directly skips this wrapper and these two
            // notifications.
            set
            {
                SetValue(StartDateTimeProperty, value);
                OnPropertyChanged(nameof(StartDate));
                OnPropertyChanged(nameof(StartTime));
            }
        }

        public DateTime EndDateTime
        {
            get { return (DateTime)GetValue(EndDateTimeProperty); }
            set
            {
                SetValue(EndDateTimeProperty, value);
                OnPropertyChanged(nameof(EndDate));
                OnPropertyChanged(nameof(EndTime));
            }
        }

        public string StartDateControlId
        {
            get { return (string)GetValue(StartDateControlIdProperty); }
            set { SetValue(StartDateControlIdProperty, value); }
        }

        public string StartDateDefaultText
        {
            get { return (string)GetValue(StartDateDefaultTextProperty); }
            set { SetValue(StartDateDefaultTextProperty, value); }
        }

        public string EndDateControlId
        {
            get { return (string)GetValue(EndDateControlIdProperty); }
            set { SetValue(EndDateControlIdProperty, value); }
        }

        public string EndDateDefaultText
        {
            get { return (string)GetValue(EndDateDefaultTextProperty); }
            set { SetValue(EndDateDefaultTextProperty, value); }
        }

        public int PageId
        {
            get { return (int)GetValue(PageIdProperty); }
            set { SetValue(PageIdProperty, value); }
        }

        public int GroupId
        {
            get { return (int)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }

        public bool FieldDefViewIsVisible
        {
            get { return (bool)GetValue(FieldDefViewIsVisibleProperty); }
            set => SetValue(FieldDefViewIsVisibleProperty, value);
        }

        public DateTime StartDate
        {
            get => StartDateTime;
            set
            {
                // Writes are dropped until the start has been set at least once. Only the date
                // part of value is used: with StartDateTime at 3 Mar 14:30, setting 5 Mar gives 5
                // Mar 14:30, which still passes through coercion.
                if (_startDateTimeBounded)
                {
                    StartDateTime = value.Date.Add(StartTime);
                }
            }
        }

        public TimeSpan StartTime
        {
            get => StartDateTime.TimeOfDay;
            set
            {
                if (_startDateTimeBounded)
                {
                    // Keeps the day and replaces the time, so 3 Mar 14:30 with 09:15 becomes 3 Mar
                    // 09:15.
                    StartDateTime = StartDateTime.Date.Add(value);
                }
            }
        }

        public DateTime EndDate
        {
            get => EndDateTime;
            set
            {
                // Mirrors StartDate: the time of the current end is kept, and nothing is written
                // until the end side is bounded.
                if (_endDateTimeBounded)
                {
                    EndDateTime = value.Date.Add(EndTime);
                }
            }
        }

        public TimeSpan EndTime
        {
            get => EndDateTime.TimeOfDay;
            set
            {
                if (_endDateTimeBounded)
                {
                    EndDateTime = EndDateTime.Date.Add(value);
                }
            }
        }

        /// <summary>
        /// Both coerce callbacks read this flag; toggling it does not re-check values that are
        /// already stored.
        /// </summary>
        public bool IsValidationEnabled
        {
            get;
            private set;
        } = true;

        /// <summary>
        /// The change callbacks set these to true once a side has taken a value, and nothing here
        /// sets them back to false. Until both are true, the coerce callbacks accept values in any
        /// order.
        /// </summary>
        private bool _startDateTimeBounded = false;
        private bool _endDateTimeBounded = false;


        public DateTimeRangeView()
        {
            InitializeComponent();
            // Bindings inside ContentLayout resolve against this view's own properties rather than
            // against the context inherited from the page.
            ContentLayout.BindingContext = this;
        }

        public void SetStartAndEndDateTime(DateTime startDateTime, DateTime endDateTime)
        {
            // The end is set first so that a whole range can move later. From 1–2 Jan to 5–6 Jan,
            // end 6 Jan is checked against the old start of 1 Jan and passes, then start 5 Jan is
            // checked against 6 Jan and passes. Setting the start first would compare 5 Jan with
            // the old end of 2 Jan and reject it. A range moved wholly earlier, such as 19–20 Dec,
            // loses its end and becomes 19 Dec–2 Jan.
            EndDateTime = endDateTime;
            StartDateTime = startDateTime;
        }

        public void ToggleValidation(bool enable)
        {
            IsValidationEnabled = enable;
        }

        private static void HandleStartDateTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dateTimeRangeView = bindable as DateTimeRangeView;

            // A start of DateTime.MinValue is still stored but never reaches the pickers and does
            // not bound the start side.
            if (dateTimeRangeView == null || DateTime.MinValue == (DateTime)newValue)
            {
                return;
            }

            DateTime actualNewValue = (DateTime)newValue;
            dateTimeRangeView.StartDatePicker.Date = actualNewValue.Date;
            dateTimeRangeView.StartTimePicker.Time = actualNewValue.TimeOfDay;

            // The flag is raised only after the pickers hold the new value, which enables the
            // StartDate and StartTime setters.
            dateTimeRangeView._startDateTimeBounded = true;
        }

        private static void HandleEndDateTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dateTimeRangeView = bindable as DateTimeRangeView;

            if (dateTimeRangeView == null)
            {
                return;
            }

            DateTime actualNewValue = (DateTime)newValue;
            dateTimeRangeView.EndDatePicker.Date = actualNewValue.Date;
            dateTimeRangeView.EndTimePicker.Time = actualNewValue.TimeOfDay;

            dateTimeRangeView._endDateTimeBounded = true;
        }

        /// <summary>
        /// Keeps a new start only when validation is on and, once both sides are bounded, the start
        /// is not after the end; otherwise the current start stays, so no change event follows.
        /// </summary>
        private static object HandleStartDateTimeCoerce(BindableObject bindable, object value)
        {
            var dateTimeRangeView = bindable as DateTimeRangeView;

            if (dateTimeRangeView == null)
            {
                return value;
            }

            // value normally arrives as a boxed DateTime, so this is null only for a non-DateTime
            // value, which is passed through unchanged.
            var newStartDateTime = value as DateTime?;

            if (newStartDateTime == null)
            {
                return value;
            }

            DateTime endDateTime = dateTimeRangeView.EndDateTime;

            // Equal values are allowed. With the end at 10 Mar 12:00, a new start of 10 Mar 12:00
            // is kept, while 10 Mar 12:01 yields the current start.
            if (dateTimeRangeView.IsValidationEnabled &&
                (!dateTimeRangeView._endDateTimeBounded ||
                 !dateTimeRangeView._startDateTimeBounded ||
                 newStartDateTime <= endDateTime))
            {
                return value;
            }

            return dateTimeRangeView.StartDateTime;
        }

        /// <summary>
        /// Mirror of the start check: once both sides are bounded, a new end is kept only when it
        /// is not before the start; otherwise the current end is returned.
        /// </summary>
        private static object HandleEndDateTimeCoerce(BindableObject bindable, object value)
        {
            var dateTimeRangeView = bindable as DateTimeRangeView;

            if (dateTimeRangeView == null)
            {
                return value;
            }

            var newEndDateTime = value as DateTime?;

            if (newEndDateTime == null)
            {
                return value;
            }

            DateTime startDateTime = dateTimeRangeView.StartDateTime;

            // With the start at 10 Mar 12:00, a new end of 10 Mar 12:00 is kept, while 10 Mar
            // 11:59 returns the current end.
            if (dateTimeRangeView.IsValidationEnabled &&
                (!dateTimeRangeView._endDateTimeBounded ||
                 !dateTimeRangeView._startDateTimeBounded ||
                 newEndDateTime >= startDateTime))
            {
                return value;
            }

            return dateTimeRangeView.EndDateTime;
        }

        private static void HandleGroupChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dateTimeRangeView = bindable as DateTimeRangeView;

            if (dateTimeRangeView == null)
            {
                return;
            }

            // Zero and negative ids are turned into null, so the settings lookups below receive
            // null for them.
            int? newGroupId = newValue as int?;
            if (newGroupId <= 0)
            {
                newGroupId = null;
            }

            var systemSettings = DI.Get<SystemSettingsData>();

            // The date format is applied to both date pickers only when the setting exists.
            // Otherwise they keep whatever format they had, including one set for an earlier
            // group.
            var dateFormatOverride = systemSettings.GetIndividualSystemSetting(newGroupId, "DateFormatOverride");
            if (dateFormatOverride != null)
            {
                dateTimeRangeView.StartDatePicker.Format = dateFormatOverride.Data;
                dateTimeRangeView.EndDatePicker.Format = dateFormatOverride.Data;
            }

            var timeMode = systemSettings.GetIndividualSystemSetting(newGroupId, "TimeMode");
            // The comparison is made after upper-casing, so any casing of MILITARY selects the
            // 24-hour HHmm format with no separator. Anything else, or a missing setting, falls
            // back to 12-hour hh:mm with an AM/PM designator. Unlike the date format, the time
            // format is reset on every call.
            if (timeMode != null && timeMode.Data.ToUpper().Equals("MILITARY"))
            {
                dateTimeRangeView.StartTimePicker.Format = "HHmm";
                dateTimeRangeView.EndTimePicker.Format = "HHmm";
                return;
            }
            else
            {
                dateTimeRangeView.StartTimePicker.Format = "hh:mm tt";
                dateTimeRangeView.EndTimePicker.Format = "hh:mm tt";
            }
        }
    }
}
