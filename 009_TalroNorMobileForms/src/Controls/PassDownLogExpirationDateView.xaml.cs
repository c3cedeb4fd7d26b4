/*
 * A date picker with a label for an expiration date, exposed to XAML through two-way bindable
 * properties. Changing GroupId looks up a per-group "DateFormatOverride" setting and applies it to
 * the picker, changing Date pushes its day into the picker, and toggling shows or hides the view.
 * When the binding context changes, the label takes its text from a cached field config keyed by
 * ControlId, PageId and GroupId. The label is therefore only refreshed if those three values are
 * in place before the binding context changes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PassDownLogExpirationDateView : ContentView
    {
        /// <summary>
        /// The default of -1 is turned into null by HandleGroupIdChanged before the settings
        /// lookup.
        /// </summary>
        public static readonly BindableProperty GroupIdProperty = BindableProperty.Create(nameof(GroupId),
            typeof(int),
            typeof(PassDownLogExpirationDateView),
            defaultValue: -1,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: HandleGroupIdChanged);

        /// <summary>
        /// DateTime.Now.Date is evaluated once, when the static field is initialized, so the
        /// default is the day the type was loaded.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date),
            typeof(DateTime),
            typeof(PassDownLogExpirationDateView),
            defaultValue: DateTime.Now.Date,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: HandleDatePropertyChanged);

        public static readonly BindableProperty ControlIdProperty =
            BindableProperty.Create(nameof(ControlId),
                typeof(string),
                typeof(PassDownLogExpirationDateView),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty PageIdProperty = BindableProperty.Create(nameof(PageId),
            typeof(int),
            typeof(PassDownLogExpirationDateView),
            defaultValue: -1,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Property-changed callbacks do not run for the default value, so visibility only follows
        /// IsToggled after the first change.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(PassDownLogExpirationDateView),
                defaultBindingMode: BindingMode.TwoWay, defaultValue: false, propertyChanged: HandleToggleChanged);

        private readonly FieldDefFieldData _fieldDefFieldData = DI.Get<FieldDefFieldData>();

        public int GroupId
        {
            get => (int)GetValue(GroupIdProperty);
            set => SetValue(GroupIdProperty, value);
        }

        public DateTime Date
        {
            // Both accessors strip the time, so setting an afternoon time stores midnight of the
            // same day.
            get => ((DateTime)GetValue(DateProperty)).Date;
            set => SetValue(DateProperty, value.Date);
        }

        public string ControlId
        {
            get => (string)GetValue(ControlIdProperty);
            set => SetValue(ControlIdProperty, value);
        }

        public int PageId
        {
            get => (int)GetValue(PageIdProperty);
            set => SetValue(PageIdProperty, value);
        }

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        public PassDownLogExpirationDateView()
        {
            InitializeComponent();
        }

        private static void HandleDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is PassDownLogExpirationDateView view)
                view.DatePicker.Date = ((DateTime)newValue).Date;
        }

        private static void HandleGroupIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // newValue is a boxed int, which unboxes to int? without error.
            int? groupId = (int?)newValue;

            if (groupId == -1)
                groupId = null;

            var view = (PassDownLogExpirationDateView)bindable;

            var systemSettingsData = DI.Get<SystemSettingsData>();
            Datum dateFormatOverride = systemSettingsData.GetIndividualSystemSetting(groupId, "DateFormatOverride");

            // When no setting exists, the picker keeps whatever format it already had.
            if (dateFormatOverride != null)
            {
                view.DatePicker.Format = dateFormatOverride.Data;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            SetLabelText();
        }

        private void SetLabelText()
        {
            var config = GetMobileFieldConfig();

            if (config == null)
                return;

            // A config whose name is blank falls back to the fixed text. When there is no config
            // at all, the label is left as it was.
            ExpirationDateLabel.Text = string.IsNullOrWhiteSpace(config.Name)
                ? "Expiration Date"
                : config.Name;
        }

        private MobileFieldConfig GetMobileFieldConfig()
        {
            // Only a group id of zero is rejected here, so the default -1 still goes through to
            // the cache lookup.
            if (String.IsNullOrWhiteSpace(ControlId) || PageId <= 0 || GroupId == 0)
            {
                return null;
            }

            return _fieldDefFieldData.GetMobileFieldConfigByIdFromCache(ControlId, PageId, GroupId, "Expiration Date");
        }

        private static void HandleToggleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is PassDownLogExpirationDateView view)
            {
                // This reads the property rather than newValue, which holds the same value by the
                // time the callback runs.
                view.IsVisible = view.IsToggled;
            }
        }
    }
}
