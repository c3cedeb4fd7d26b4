/*
 * Keeps a nullable DateTime bindable property in step with a date picker and one of two time
 * pickers, one with seconds and one without. Changes flow both ways. Picker handlers build a new
 * value from the picked date plus time. Property changes push the value back into the pickers. The
 * shared _internalChange flag stops each direction from re-triggering the other. GroupId picks the
 * display formats from session or system settings, HasSeconds swaps which time picker is shown,
 * and coercion keeps the current value when a new one falls outside the optional bounds.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Util;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DateTimePicker : Grid
    {
        /// <summary>
        /// Default -1 stands for no group and is turned into a null group when settings are looked
        /// up.
        /// </summary>
        public static readonly BindableProperty GroupIdProperty =
            BindableProperty.Create(nameof(GroupId), typeof(int), typeof(DateTimePicker), -1,
                propertyChanged: HandleGroupIdChanged);

        /// <summary>
        /// Coercion runs before the change callback, so a rejected value never reaches
        /// HandleDateTimeChanged as a new value.
        /// </summary>
        public static readonly BindableProperty DateTimeProperty =
            BindableProperty.Create(nameof(DateTime), typeof(DateTime?), typeof(DateTimePicker), null,
                coerceValue: HandleDateTimeCoerce, propertyChanged: HandleDateTimeChanged);

        public static readonly BindableProperty MustBeLessThanDateProperty =
            BindableProperty.Create(nameof(DateTime), typeof(DateTime?), typeof(DateTimePicker));

        public static readonly BindableProperty MustBeGreaterThanDateProperty =
            BindableProperty.Create(nameof(DateTime), typeof(DateTime?), typeof(DateTimePicker));

        public static readonly BindableProperty HasSecondsProperty =
            BindableProperty.Create(nameof(HasSeconds), typeof(bool), typeof(DateTimePicker), false,
                propertyChanged: HandleHasSecondsChanged);

        /// <summary>
        /// True while the control itself writes to the pickers or to DateTime, so the picker
        /// handlers and HandleDateTimeChanged return early instead of echoing the change back.
        /// </summary>
        private bool _internalChange;

        public int GroupId
        {
            get => (int) GetValue(GroupIdProperty);
            set => SetValue(GroupIdProperty, value);
        }

        public DateTime? DateTime
        {
            get => (DateTime?) GetValue(DateTimeProperty);
            set => SetValue(DateTimeProperty, value);
        }

        public DateTime? MustBeLessThanDate
        {
            get => (DateTime?) GetValue(MustBeLessThanDateProperty);
            set => SetValue(MustBeLessThanDateProperty, value);
        }

        public DateTime? MustBeGreaterThanDate
        {
            get => (DateTime?) GetValue(MustBeGreaterThanDateProperty);
            set => SetValue(MustBeGreaterThanDateProperty, value);
        }

        public bool HasSeconds
        {
            get => (bool) GetValue(HasSecondsProperty);
            set => SetValue(HasSecondsProperty, value);
        }

        public System.Windows.Input.ICommand HandleOnOkCommand { get; set; }

        public DateTimePicker()
        {
            InitializeComponent();

            // Wraps HandleOnOk so it can be invoked as an ICommand.
            HandleOnOkCommand = new Command(() => { HandleOnOk(); });
        }

        private void HandleOnOk()
        {
            // Acts only when the control is still empty, filling DateTime from whatever the
            // pickers currently show. When a value already exists, the picker handlers have
            // already kept it current.
            if (!DateTime.HasValue)
            {
                _internalChange = true;

                var date = DatePicker.Date;
                var time = HasSeconds ? SecondsTimePicker.Time : TimePicker.Time;

                var isTimeNull = HasSeconds ? SecondsTimePicker.IsNull : TimePicker.IsNull;

                // An empty time picker falls back to the current time of day, untrimmed. For
                // example, confirming at 14:05:30.5 adds 14:05:30.5 to the picked date.
                if (isTimeNull)
                {
                    time = System.DateTime.Now.TimeOfDay;
                }

                DateTime = date.Date.Add(time);
                // Because _internalChange is set, HandleDateTimeChanged skips its picker sync, so
                // both time pickers are updated here directly and agree whichever one is visible.
                TimePicker.Time = time;
                SecondsTimePicker.Time = time;

                _internalChange = false;
            }
        }

        private void HandleDateSelected(object sender, DateChangedEventArgs e)
        {
            if (_internalChange)
            {
                return;
            }

            _internalChange = true;

            var timeSpan = HasSeconds ? SecondsTimePicker.Time : TimePicker.Time;

            var isTimeNull = HasSeconds ? SecondsTimePicker.IsNull : TimePicker.IsNull;

            // With no time chosen yet, picking a date uses the current time of day.
            if (isTimeNull)
            {
                var dateTime = System.DateTime.Now;
                timeSpan = dateTime.TimeOfDay;
            }

            // Picking a date marks all three pickers as holding a value, ending the empty state
            // that HandleDateTimeChanged set up.
            TimePicker.IsNull = false;
            SecondsTimePicker.IsNull = false;
            DatePicker.IsNull = false;

            // Coercion still runs here. If it rejects the value, its own call to
            // HandleDateTimeChanged returns early because the flag is set.
            DateTime = e.NewDate.Date.Add(timeSpan);

            _internalChange = false;
            return;
        }

        private void HandleTimeSelected(object sender, PropertyChangedEventArgs e)
        {
            if (_internalChange)
            {
                return;
            }

            _internalChange = true;
            
            // The handler receives every property change of the time picker, and only Time changes
            // update the value.
            if (e.PropertyName == "Time")
            {
                var date = DatePicker.Date;

                // While DateTime is null, the date picker holds only a placeholder, so today's
                // date is used instead.
                if (!DateTime.HasValue)
                {
                    date = System.DateTime.Today;
                }
                
                var timeSpan = HasSeconds ? SecondsTimePicker.Time : TimePicker.Time;

                DateTime = date.Date.Add(timeSpan);
            }

            _internalChange = false;
        }

        private static void HandleGroupIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Maps the -1 default to null so GetIndividualSystemSetting is asked for the setting
            // without a group.
            var menuId = newValue as int?;
            if (menuId == -1)
            {
                menuId = null;
            }
            var control = (DateTimePicker) bindable;
            // Session formats take precedence, but only when both the date and time formats are
            // non-empty. Otherwise the system settings decide.
            if (ZenmerelMobileSession.IsItrakUser && !string.IsNullOrEmpty(ZenmerelMobileSession.ITrakUserDateFormat)
                                              && !string.IsNullOrEmpty(ZenmerelMobileSession.ITrakUserTimeFormat))
            {
                control.DatePicker.Format = ZenmerelMobileSession.ITrakUserDateFormat;
                control.TimePicker.Format = ZenmerelMobileSession.ITrakUserTimeFormat;
                // The seconds picker gets the same escaped TimeSpan format in every branch.
                control.SecondsTimePicker.Format = @"hh\:mm\:ss";
            }
            else
            {
                var settingsData = DI.Get<SystemSettingsData>();

                var dateFormatSetting = settingsData.GetIndividualSystemSetting(menuId, "DateFormatOverride");
                if (dateFormatSetting != null)
                {
                    control.DatePicker.Format = dateFormatSetting.Data;
                }

                var timeModeSetting = settingsData.GetIndividualSystemSetting(menuId, "TimeMode");
                // ToUpper makes the "MILITARY" check case-insensitive. "HHmm" shows 24-hour time
                // without a separator, so 14:05 appears as 1405.
                if (timeModeSetting != null && timeModeSetting.Data.ToUpper().Equals("MILITARY"))
                {
                    control.TimePicker.Format = "HHmm";
                    control.SecondsTimePicker.Format = @"hh\:mm\:ss";
                    return;
                }

                // Without a military setting, the time picker uses a 12-hour clock with an AM/PM
                // marker.
                control.TimePicker.Format = "hh:mm tt";
                control.SecondsTimePicker.Format = @"hh\:mm\:ss";
            }
        }

        private static void HandleHasSecondsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var hasSeconds = (bool) newValue;

            var control = (DateTimePicker) bindable;

            // The time carried over to the newly shown picker comes from the current value, or
            // from now when empty, with sub-second ticks trimmed.
            var dateTimeTimePart = control.DateTime == null ? GetTimeOfDayTrimmedSeconds(System.DateTime.Now) : GetTimeOfDayTrimmedSeconds(control.DateTime.Value);

            if (hasSeconds)
            {
                control.SecondsTimePickerFrame.IsVisible = true;
                control.SecondsTimePicker.IsVisible = true;
                control.TimePicker.IsVisible = false;

                control.SecondsTimePicker.Time = dateTimeTimePart;

                // On Android the seconds frame becomes a 1-unit-high gray strip aligned to the
                // bottom, 8 units above the bottom edge.
                if (Xamarin.Forms.Device.RuntimePlatform == Device.Android)
                {
                    control.SecondsTimePickerFrame.HeightRequest = 1;
                    control.SecondsTimePickerFrame.VerticalOptions = LayoutOptions.End;
                    control.SecondsTimePickerFrame.BackgroundColor = (Color) Application.Current.Resources["MelberelGrayColor"];
                    control.SecondsTimePickerFrame.Margin = new Thickness(0, 0, 0, 8);
                }
            }
            else
            {
                control.SecondsTimePickerFrame.IsVisible = false;
                control.SecondsTimePicker.IsVisible = false;
                control.TimePicker.IsVisible = true;
                control.TimePicker.Time = dateTimeTimePart;
            }
        }

        private static object HandleDateTimeCoerce(BindableObject bindable, object value)
        {
            var control = bindable as DateTimePicker;
            var dateTime = value as DateTime?;

            if (control == null)
            {
                return value;
            }

            // Clearing the value pushes the empty state into the pickers directly from here before
            // the null is accepted.
            if (value == null)
            {
                HandleDateTimeChanged(control, control.DateTime, value);
                return value;
            }

            // A value below MustBeGreaterThanDate or above MustBeLessThanDate is refused. For
            // example, with a lower bound of 10:00, an attempt to set 09:30 leaves the previous
            // value in place.
            if (control.MustBeGreaterThanDate != null && dateTime < control.MustBeGreaterThanDate ||
                control.MustBeLessThanDate != null && dateTime > control.MustBeLessThanDate)
            {
                // Re-pushes the kept value into the pickers so they stop showing the refused
                // entry.
                HandleDateTimeChanged(control, control.DateTime, control.DateTime);
                return control.DateTime;
            }

            return dateTime;
        }

        private static void HandleDateTimeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dateTime = newValue as DateTime?;

            var control = (DateTimePicker) bindable;

            // Ignore this event since it's coming from within the control
            if (control._internalChange)
            {
                return;
            }

            try
            {
                control._internalChange = true;

                // An empty value marks the pickers as null but still gives them current date and
                // time as placeholders, and hides the active time picker.
                if (dateTime == null)
                {
                    control.DatePicker.IsNull = true;
                    control.DatePicker.Date = System.DateTime.Now;
                    var time = GetTimeOfDayTrimmedSeconds(System.DateTime.Now);
                    if (control.HasSeconds)
                    {
                        control.SecondsTimePicker.IsNull = true;
                        control.SecondsTimePicker.Time = time;
                        control.SecondsTimePickerFrame.IsVisible = false;
                        control.SecondsTimePicker.IsVisible = false;
                        // Returning inside try still runs the finally block, so the flag is always
                        // reset.
                        return;
                    }
                    control.TimePicker.IsNull = true;
                    control.TimePicker.Time = time;
                    control.TimePicker.IsVisible = false;
                    return;
                }

                control.DatePicker.IsNull = false;
                control.DatePicker.Date = dateTime.Value.Date;

                // Pickers receive the time trimmed to whole seconds, while DateTime itself keeps
                // its full precision.
                var timeOfDay = GetTimeOfDayTrimmedSeconds(dateTime.Value);

                if (control.HasSeconds)
                {
                    control.SecondsTimePicker.IsNull = false;
                    control.SecondsTimePicker.Time = timeOfDay;
                    control.SecondsTimePicker.IsVisible = true;
                    control.SecondsTimePickerFrame.IsVisible = true;
                    return;
                }      
                control.TimePicker.IsNull = false;
                control.TimePicker.Time = timeOfDay;
                control.TimePicker.IsVisible = true;
            }
            finally
            {
                control._internalChange = false;
            }
            return;
        }

        /// <summary>
        /// Drops sub-second ticks, so 10:15:42.750 becomes 10:15:42. MinValue and MaxValue are
        /// returned unchanged.
        /// </summary>
        private static TimeSpan GetTimeOfDayTrimmedSeconds(DateTime dateTime)
        {
            if (dateTime == System.DateTime.MinValue || dateTime == System.DateTime.MaxValue)
            {
                return dateTime.TimeOfDay;
            }
            return dateTime.AddTicks(-(dateTime.Ticks % TimeSpan.FromSeconds(1).Ticks)).TimeOfDay;
        }
    }
}
