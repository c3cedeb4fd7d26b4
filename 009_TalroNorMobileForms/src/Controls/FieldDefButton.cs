/*
 * Button whose caption and visibility come from a cached mobile field configuration found by
 * ControlId, PageId and GroupId. A change to any of those keys or to DefaultText reruns the
 * lookup. When a configuration is found, the caption becomes the configured name and visibility is
 * recomputed. The lookup quietly does nothing until all three keys are usable.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using CommonControls = Common.Mobile.Forms.Controls;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class FieldDefButton : Button
    {
        /// <summary>
        /// Resolved through DI.Get once per instance, when the control is constructed.
        /// </summary>
        private readonly TELRETIA.Mobile.Core.Services.TalroNor.FieldDefFieldData _fieldDefFieldData = Common.Mobile.Core.Utilities.DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.FieldDefFieldData>();
        public FieldDefButton() : base()
        {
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
        /// Reads and writes the base TextProperty, so it is the same value as Button.Text, and
        /// setting it starts no lookup.
        /// </summary>
        public new string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Backed by this class's own IsVisibleProperty. It holds the requested visibility, while
        /// the base VisualElement.IsVisible holds the effective one.
        /// </summary>
        public new bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Returns null unless ControlId is non-blank, PageId is positive and GroupId is nonzero;
        /// negative group ids pass. For example, PageId 3 with GroupId 0 returns null without
        /// touching the cache.
        /// </summary>
        TELRETIA.Mobile.Core.Models.MobileFieldConfig GetMobileFieldConfig()
        {
            if (!string.IsNullOrWhiteSpace(ControlId) && PageId > 0 && GroupId != 0)
            {
                return _fieldDefFieldData.GetMobileFieldConfigByIdFromCache(ControlId, PageId, GroupId, DefaultText);
            }
            return null;
        }

        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(FieldDefButton), true, BindingMode.OneWay, propertyChanged: HandleIsVisibleChanged);
        private static void HandleIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefButton)bindable;
            // Through the Button cast, input.IsVisible writes the base property rather than the
            // shadowing one, so this handler does not fire again.
            var input = (Button)bindable;
            var fieldDef = control.GetMobileFieldConfig();
            if (fieldDef == null)
            {
                input.IsVisible = control.IsVisible;
                return;
            }
            // Shown only when both agree: a requested true with a configured false hides the
            // button.
            input.IsVisible = fieldDef.IsVisible && control.IsVisible;
        }

        public static readonly BindableProperty ControlIdProperty =
            BindableProperty.Create(nameof(ControlId), typeof(string), typeof(FieldDefButton), null, BindingMode.OneWay, propertyChanged: HandleTextChanged);
        public static readonly BindableProperty PageIdProperty =
            BindableProperty.Create(nameof(PageId), typeof(int), typeof(FieldDefButton), default(int), BindingMode.OneWay, propertyChanged: HandleTextChanged);
        public static readonly BindableProperty GroupIdProperty =
            BindableProperty.Create(nameof(GroupId), typeof(int), typeof(FieldDefButton), default(int), BindingMode.OneWay, propertyChanged: HandleTextChanged);
        public static readonly BindableProperty DefaultTextProperty =
            BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(FieldDefButton), null, BindingMode.OneWay, propertyChanged: HandleTextChanged);


        /// <summary>
        /// Without a config, this leaves the caption and visibility as they are. With one, it
        /// overwrites the caption and then reapplies visibility.
        /// </summary>
        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefButton)bindable;
            var input = (Button)bindable;
            var fieldDef = control.GetMobileFieldConfig();
            if (fieldDef == null)
            {
                return;
            }
            input.Text = fieldDef.Name;
            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }
    }
}
