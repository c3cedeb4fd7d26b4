/*
 * Wraps a date picker and an on/off switch so that a bound nullable date can be shown or cleared.
 * A switch that is off, or a picker holding DateTime.MinValue or 1 January 1900, all mean no date.
 * Changes to the bound Date come in through HandleDatePropertyChanged, which sets the picker and
 * switch while _internalChange is true so their handlers do not write back. User actions go the
 * other way: picking a date writes Date, turning the switch on fills in today and focuses the
 * picker, and focusing an empty picker turns the switch on. GroupId only chooses the display
 * format, taken from the session user's format or from a per-group system setting.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Util;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NullableDatePickerView : ContentView
    {
        /// <summary>
        /// True only while HandleDatePropertyChanged is updating the child controls; every handler
        /// returns early while it is set, so those updates are not echoed back into Date.
        /// </summary>
        bool _internalChange;

        /// <summary>
        /// HandleGroupIdChanged treats the default of -1 as no group and passes null to the setting
        /// lookup.
        /// </summary>
        public static readonly BindableProperty GroupIdProperty = BindableProperty.Create(nameof(GroupId),
                                                                                          typeof(int),
                                                                                          typeof(DateTimePicker),
                                                                                          -1,
                                                                                          BindingMode.OneWay,
                                                                                          null,
                                                                                          new BindableProperty.BindingPropertyChangedDelegate(HandleGroupIdChanged));

        public int GroupId
        {
            get { return (int)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }


        /// <summary>
        /// Two-way, so dates chosen in the control are pushed back to the bound source.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date),
                                                                                      typeof(DateTime?),
                                                                                      typeof(NullableDatePickerView),
                                                                                      DateTime.Now.Date,
                                                                                      BindingMode.TwoWay,
                                                                                      null,
                                                                                      new BindableProperty.BindingPropertyChangedDelegate(HandleDatePropertyChanged));

        /// <summary>
        /// Both the getter and the setter strip the time part, so 14:30 on a day is stored and
        /// returned as midnight of that day; null stays null.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                var x = (DateTime?)GetValue(DateProperty);

                if (x == null)
                {
                    return null;
                }

                return ((DateTime)x).Date;
            }

            set
            {
                SetValue(DateProperty, value?.Date);
            }
        }

        /// <summary>
        /// _firstExecution makes the first switch-on fill in today and focus the picker.
        /// _shouldFocus is cleared just before a switch-on that already has a date, so
        /// HandleEnabled does not refocus.
        /// </summary>
        bool _firstExecution = true;
        bool _shouldFocus = true;

        public NullableDatePickerView()
        {
            InitializeComponent();

            DatePicker.Focused += new System.EventHandler<FocusEventArgs>(HandleDatePickerFocused);
            DatePicker.DateSelected += HandleDateSelected;
            Enabled.Toggled += HandleEnabled;
        }

        void HandleDateSelected(object sender, DateChangedEventArgs e)
        {
            if (_internalChange)
            {
                return;
            }

            // Either sentinel date coming from the picker clears the bound value instead of being
            // stored.
            if (e.NewDate != DateTime.MinValue && e.NewDate != new DateTime(1900, 1, 1))
            {
                Date = e.NewDate;
            }
            else
            {
                Date = null;
            }
        }

        void HandleDatePickerFocused(object sender, FocusEventArgs e)
        {
            if (_internalChange)
            {
                return;
            }

            // Focusing a picker that holds a sentinel, such as MinValue after the switch was
            // turned off, fills in today and turns the switch on. _shouldFocus is cleared first,
            // so HandleEnabled skips a second Focus call unless this is the first switch-on.
            if (e.IsFocused && (DatePicker.Date == DateTime.MinValue || DatePicker.Date == new DateTime(1900, 1, 1)))
            {
                DatePicker.Date = DateTime.Today;
                _shouldFocus = false;
                Enabled.IsToggled = true;
            }
        }


        void HandleEnabled(object sender, ToggledEventArgs e)
        {
            if (_internalChange)
            {
                return;
            }

            // Off: mark the picker as null and park it on the MinValue sentinel.
            if (!e.Value)
            {
                DatePicker.IsNull = true;
                DatePicker.Date = DateTime.MinValue;
            }
            else
            {
                DatePicker.IsNull = false;

                // The date is reset to today and focus requested when the user turns the switch
                // on, on the first switch-on, or when the picker still holds a sentinel.
                if (_shouldFocus || _firstExecution || DatePicker.Date == DateTime.MinValue || DatePicker.Date == new DateTime(1900, 1, 1))
                {
                    _firstExecution = false;

                    // Ensure DatePicker has a value before focusing the control
                    DatePicker.Date = DateTime.Today.Date;
                    DatePicker.Focus();
                }
            }

            // Restored after every toggle, so a later user toggle focuses the picker again.
            _shouldFocus = true;
        }

        static void HandleDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as NullableDatePickerView;

            if (view == null)
            {
                return;
            }

            try
            {
                // Set before the child controls are touched and cleared in finally, so an
                // exception while updating them cannot leave the handlers muted.
                view._internalChange = true;

                DateTime? changedDate = newValue as DateTime?;

                // A real date turns the switch on and clears _shouldFocus and _firstExecution, so
                // a later switch-on keeps this date instead of resetting it to today. Null or a
                // sentinel turns the switch off.
                if (changedDate != null &&
                    changedDate != DateTime.MinValue &&
                    changedDate != new DateTime(1900, 1, 1))
                {
                    view.DatePicker.IsNull = false;
                    view._firstExecution = false;
                    view._shouldFocus = false;
                    view.DatePicker.Date = ((DateTime)changedDate).Date;
                    view.Enabled.IsToggled = true;
                }
                else
                {
                    view.DatePicker.IsNull = true;
                    view.DatePicker.Date = DateTime.MinValue;
                    view.Enabled.IsToggled = false;
                }
            }
            finally
            {
                view._internalChange = false;
            }
        }

        static void HandleGroupIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            int? localGroupId = (int?)newValue;

            // -1 is the unset default and becomes null for the lookup.
            if (localGroupId == -1)
            {
                localGroupId = null;
            }

            NullableDatePickerView datepicker = (NullableDatePickerView)bindable;

            // The session user's date format is used only when both its date and time formats are
            // non-empty. Otherwise the group's DateFormatOverride setting applies, and if that
            // lookup yields no Datum the picker keeps its current format.
            if (ZenmerelMobileSession.IsItrakUser &&
                !string.IsNullOrEmpty(ZenmerelMobileSession.ITrakUserDateFormat) &&
                !string.IsNullOrEmpty(ZenmerelMobileSession.ITrakUserTimeFormat))
            {
                datepicker.DatePicker.Format = ZenmerelMobileSession.ITrakUserDateFormat;

                return;
            }

            SystemSettingsData systemSettingsDTO = DI.Get<SystemSettingsData>();
            if (systemSettingsDTO.GetIndividualSystemSetting(localGroupId, "DateFormatOverride") is TELRETIA.Dto.Datum dateFormat)
            {
                datepicker.DatePicker.Format = dateFormat.Data;
            }
        }
    }
}
