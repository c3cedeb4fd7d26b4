/*
 * Label that puts a cached field name before its bound value and hides itself when the field
 * configuration says so. Its Text and IsVisible are bindable properties of its own. They shadow
 * the Label ones and hold the caller's values, while the base properties, reached through a Label
 * cast, hold what is shown. A change to the value, the lookup keys, DefaultText or AllowEmptyText
 * reruns the lookup, rebuilds the shown text and reapplies visibility.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using CommonControls = Common.Mobile.Forms.Controls;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class FieldDefLabel : Label
    {
        /// <summary>
        /// Resolved through DI.Get once per instance, when the control is constructed.
        /// </summary>
        private readonly TELRETIA.Mobile.Core.Services.TalroNor.FieldDefFieldData _fieldDefFieldData = Common.Mobile.Core.Utilities.DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.FieldDefFieldData>();
        public FieldDefLabel() : base()
        {
        }

        /// <summary>
        /// The raw value to show after the field name. The text on screen is the base Label.Text,
        /// which HandleTextChanged writes.
        /// </summary>
        public new string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public new bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// When true, a blank Text still shows the field name and colon.
        /// </summary>
        public bool AllowEmptyText
        {
            get { return (bool)GetValue(AllowEmptyTextProperty); }
            set { SetValue(AllowEmptyTextProperty, value); }
        }

        public string ControlId
        {
            get { return (string)GetValue(ControlIdProperty); }
            set { SetValue(ControlIdProperty, value); }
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

        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        /// <summary>
        /// Same key rule as the button's: ControlId must be non-blank, PageId positive and GroupId
        /// nonzero, or no cache lookup happens.
        /// </summary>
        TELRETIA.Mobile.Core.Models.MobileFieldConfig GetMobileFieldConfig()
        {
            if (!string.IsNullOrWhiteSpace(ControlId) && PageId > 0 && GroupId != 0)
            {
                return _fieldDefFieldData.GetMobileFieldConfigByIdFromCache(ControlId, PageId, GroupId, DefaultText);
            }
            return null;
        }

        /// <summary>
        /// Declared with new, so it is separate from Label.TextProperty. It defaults to
        /// string.Empty, which leaves the label cleared unless AllowEmptyText is set.
        /// </summary>
        public static readonly new BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(FieldDefLabel), string.Empty, BindingMode.OneWay, propertyChanged: HandleTextChanged);
        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(FieldDefLabel), true, BindingMode.OneWay, propertyChanged: HandleIsVisibleChanged);

        public static readonly BindableProperty AllowEmptyTextProperty =
            BindableProperty.Create(nameof(AllowEmptyText), typeof(bool), typeof(FieldDefLabel), false, BindingMode.OneWay, propertyChanged: HandleAllowEmptyTextChanged);
        public static readonly BindableProperty ControlIdProperty =
            BindableProperty.Create(nameof(ControlId), typeof(string), typeof(FieldDefLabel), null, BindingMode.OneWay, propertyChanged: HandleTextChanged);
        public static readonly BindableProperty PageIdProperty =
            BindableProperty.Create(nameof(PageId), typeof(int), typeof(FieldDefLabel), default(int), BindingMode.OneWay, propertyChanged: HandleTextChanged);
        public static readonly BindableProperty GroupIdProperty =
            BindableProperty.Create(nameof(GroupId), typeof(int), typeof(FieldDefLabel), default(int), BindingMode.OneWay, propertyChanged: HandleTextChanged);
        public static readonly BindableProperty DefaultTextProperty =
            BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(FieldDefLabel), null, BindingMode.OneWay, propertyChanged: HandleTextChanged);

        private static void HandleIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefLabel)bindable;
            // The Label cast reaches the base visibility, so writing it does not trigger this
            // handler again.
            var label = (Label)bindable;
            var fieldDef = control.GetMobileFieldConfig();
            if (fieldDef == null)
            {
                label.IsVisible = control.IsVisible;
                return;
            }
            // With no config, the requested value is copied as is; with one, both flags must be
            // true.
            label.IsVisible = fieldDef.IsVisible && control.IsVisible;
        }

        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefLabel)bindable;
            var fieldDef = control.GetMobileFieldConfig();
            if (fieldDef == null)
            {
                // Without a config, the shown text is left unchanged, so raw values are not
                // displayed before the keys resolve.
                return;
            }
            var label = (Label)bindable;
            // Example with configured name "City": Text "Oslo" shows "City: Oslo"; Text "" shows
            // "City: " when AllowEmptyText is true and nothing when it is false.
            if (!string.IsNullOrWhiteSpace(control.Text) || control.AllowEmptyText)
            {
                label.Text = $"{fieldDef.Name}: {control.Text}";
            }
            else
            {
                label.Text = null;
            }
            // Reapplied here so the configured visibility takes effect as soon as the keys first
            // resolve, not only when IsVisible changes.
            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }

        /// <summary>
        /// The empty-text rule affects the built text, so the whole text step runs again.
        /// </summary>
        private static void HandleAllowEmptyTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HandleTextChanged(bindable, oldValue, newValue);
        }
    }
}
