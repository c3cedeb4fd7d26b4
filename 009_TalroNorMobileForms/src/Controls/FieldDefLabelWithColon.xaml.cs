/*
 * Shows a heading label and a value label as one content view, hiding the view whenever there is
 * nothing to show. The heading text comes from a cached mobile field config looked up with
 * ControlId, PageId, GroupId and DefaultText. The view is visible only when the config allows it,
 * the visibility flag is set and the value label has text. Each bindable property's change
 * callback ends in HandleIsVisibleChanged, so visibility is recomputed after any change.
 */
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class FieldDefLabelWithColon : ContentView
    {
        public static readonly BindableProperty FieldDefLabelWithColonIsVisibleProperty =
            BindableProperty.Create(nameof(FieldDefLabelWithColonIsVisible), typeof(bool), typeof(FieldDefLabelWithColon), true,
                BindingMode.TwoWay, null, HandleIsVisibleChanged);

        /// <summary>
        /// ControlId, PageId, GroupId and DefaultText all call HandleTextChanged, so each change
        /// retries the config lookup, which succeeds only once all three ids are valid.
        /// </summary>
        public static readonly BindableProperty ControlIdProperty =
            BindableProperty.Create(nameof(ControlId), typeof(string), typeof(FieldDefLabelWithColon), null, BindingMode.TwoWay, null, HandleTextChanged);

        public static readonly BindableProperty PageIdProperty =
            BindableProperty.Create(nameof(PageId), typeof(int), typeof(FieldDefLabelWithColon), 0, BindingMode.TwoWay, null, HandleTextChanged);

        public static readonly BindableProperty GroupIdProperty =
            BindableProperty.Create(nameof(GroupId), typeof(int), typeof(FieldDefLabelWithColon), 0, BindingMode.TwoWay, null, HandleTextChanged);

        public static readonly BindableProperty DefaultTextProperty =
            BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(FieldDefLabelWithColon), null, BindingMode.TwoWay, null, HandleTextChanged);

        /// <summary>
        /// The value label is filled only from this property's change callback, and the visibility
        /// check depends on that label's text.
        /// </summary>
        public static readonly BindableProperty DataValueProperty =
            BindableProperty.Create(nameof(DataValue), typeof(string), typeof(FieldDefLabelWithColon), null, BindingMode.TwoWay, null, HandleDataValueChanged);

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

        public int GroupId
        {
            get => (int)GetValue(GroupIdProperty);
            set => SetValue(GroupIdProperty, value);
        }

        public string DefaultText
        {
            get => (string)GetValue(DefaultTextProperty);
            set => SetValue(DefaultTextProperty, value);
        }

        public string DataValue
        {
            get => (string)GetValue(DataValueProperty);
            set => SetValue(DataValueProperty, value);
        }

        public bool FieldDefLabelWithColonIsVisible
        {
            get => (bool)GetValue(FieldDefLabelWithColonIsVisibleProperty);
            set => SetValue(FieldDefLabelWithColonIsVisibleProperty, value);
        }

        /// <summary>
        /// Resolved from the DI container when the control is constructed, before any bindable
        /// property is set.
        /// </summary>
        private FieldDefFieldData _fieldDefFieldData = Common.Mobile.Core.Utilities.DI.Get<FieldDefFieldData>();

        /// <summary>
        /// Returns null unless ControlId is not blank, PageId is positive and GroupId is nonzero.
        /// For example, PageId 3 with GroupId 0 skips the cache and returns null.
        /// </summary>
        private MobileFieldConfig GetMobileFieldConfig()
        {
            if (!string.IsNullOrWhiteSpace(ControlId) &&
                PageId > 0 &&
                GroupId != 0)
            {
                return this._fieldDefFieldData.GetMobileFieldConfigByIdFromCache(ControlId, PageId, GroupId, DefaultText);
            }
            return null;
        }

        public FieldDefLabelWithColon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The oldValue and newValue arguments are ignored, which lets the other callbacks pass
        /// their own values. Without a config, only the flag and the value text decide, so a flag
        /// of true with an empty value still hides the view.
        /// </summary>
        private static void HandleIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefLabelWithColon)bindable;
            var contentView = ((ContentView)bindable);
            var mobileFieldConfig = control.GetMobileFieldConfig();
            if (mobileFieldConfig is null)
            {
                contentView.IsVisible = control.FieldDefLabelWithColonIsVisible &&
                    !string.IsNullOrEmpty(control.DataValueLabel.Text);
                return;
            }

            // The view instance is cast twice, so IsVisible here is the visibility of this whole
            // control.
            contentView.IsVisible = mobileFieldConfig.IsVisible &&
                    control.FieldDefLabelWithColonIsVisible &&
                    !string.IsNullOrEmpty(control.DataValueLabel.Text);
        }

        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefLabelWithColon)bindable;
            var mobileFieldConfig = control.GetMobileFieldConfig();

            // With no config the heading keeps its previous text and visibility is not recomputed
            // here.
            if (mobileFieldConfig is null) return;

            // A config Name of "Total" gives "Total: ". A blank Name falls back to DefaultText,
            // and a null DefaultText gives just ": ".
            control.DataHeadingLabel.Text = !string.IsNullOrWhiteSpace(mobileFieldConfig.Name) ? $"{mobileFieldConfig.Name}: " : control.DefaultText + ": ";

            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }

        private static void HandleDataValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefLabelWithColon)bindable;

            // This label is the source of truth for the non-empty check in HandleIsVisibleChanged,
            // so it must be set before that call.
            control.DataValueLabel.Text = (string)newValue;

            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }
    }
}
