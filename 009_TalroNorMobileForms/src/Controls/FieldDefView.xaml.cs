/*
 * Pairs a caption label with a field view and fills the caption from a cached mobile field
 * configuration. Whenever the control id, page id, group id or default text changes, it tries to
 * look up that configuration. If a configuration is found, it sets the caption text and combines
 * the configured visibility with the page's visibility flag. Caption colour and line-break mode go
 * straight onto the label. The label is found as the first child of the StackLayout content, so
 * the XAML layout must keep that order.
 */
using TELRETIA.Mobile.Core.Services.TalroNor;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    // Child views written inside the tag are the field (pages write them with or without
    // <FieldDefView.Field>); the caption layout stays the content.
    [ContentProperty(nameof(Field))]
    public partial class FieldDefView : ContentView
    {
        /// <summary>
        /// Resolved once per instance when the control is constructed and reused for every
        /// configuration lookup.
        /// </summary>
        private FieldDefFieldData _fieldDefFieldData = Common.Mobile.Core.Utilities.DI.Get<FieldDefFieldData>();
        private View _field;

        public virtual View Field
        {
            get { return _field; }
            set
            {
                _field = value;

                // FieldRegion comes from the XAML; each assignment appends the given view to its
                // children.
                FieldRegion.Children.Add(_field);

                OnPropertyChanged(nameof(Field));
            }
        }

        /// <summary>
        /// Defaults to true, so the control shows unless a binding or the cached configuration
        /// hides it.
        /// </summary>
        public static readonly BindableProperty FieldDefViewIsVisibleProperty = BindableProperty.Create("FieldDefViewIsVisible", typeof(bool), typeof(FieldDefView), defaultValue: true, defaultBindingMode: BindingMode.OneWay,
                                                                                                        propertyChanged: HandleIsVisibleChanged);

        public bool FieldDefViewIsVisible
        {
            get { return (bool)GetValue(FieldDefViewIsVisibleProperty); }
            set { SetValue(FieldDefViewIsVisibleProperty, value); }
        }

        /// <summary>
        /// ControlId, PageId, GroupId and DefaultText all share HandleTextChanged, so a change to
        /// any of them re-runs the lookup; XAML may set them in any order.
        /// </summary>
        public static readonly BindableProperty ControlIdProperty = BindableProperty.Create(nameof(ControlId), typeof(string), typeof(FieldDefView), null, BindingMode.OneWay, null, HandleTextChanged);

        public string ControlId
        {
            get { return (string)GetValue(ControlIdProperty); }
            set { SetValue(ControlIdProperty, value); }
        }

        public static readonly BindableProperty PageIdProperty = BindableProperty.Create(nameof(PageId), typeof(int), typeof(FieldDefView), 0, BindingMode.OneWay, null, HandleTextChanged);

        public int PageId
        {
            get { return (int)GetValue(PageIdProperty); }
            set { SetValue(PageIdProperty, value); }
        }

        public static readonly BindableProperty GroupIdProperty = BindableProperty.Create(nameof(GroupId), typeof(int), typeof(FieldDefView), 0, BindingMode.OneWay, null, HandleTextChanged);

        public int GroupId
        {
            get { return (int)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }

        public static readonly BindableProperty DefaultTextProperty = BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(FieldDefView), null, BindingMode.OneWay, null, HandleTextChanged);

        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        /// <summary>
        /// Changes are copied directly onto the caption label rather than read later.
        /// </summary>
        public static readonly BindableProperty LabelTextColorProperty = BindableProperty.Create(nameof(LabelTextColor), typeof(Color), typeof(FieldDefView), Color.Default, BindingMode.OneWay, null, HandleLabelTextColorChanged);

        public Color LabelTextColor
        {
            get { return (Color)GetValue(LabelTextColorProperty); }
            set { SetValue(LabelTextColorProperty, value); }
        }

        public static readonly BindableProperty LabelLineBreakModeProperty = BindableProperty.Create(nameof(LabelLineBreakMode), typeof(LineBreakMode), typeof(FieldDefView), LineBreakMode.TailTruncation, BindingMode.OneWay, null, HandleLabelLineBreakModeChanged);

        public LineBreakMode LabelLineBreakMode
        {
            get { return (LineBreakMode)GetValue(LabelLineBreakModeProperty); }
            set { SetValue(LabelLineBreakModeProperty, value); }
        }

        /// <summary>
        /// Returns null unless ControlId has non-whitespace text, PageId is positive and GroupId is
        /// non-zero; a negative GroupId still qualifies. For example, ControlId "a", PageId 3 and
        /// GroupId 0 return null without touching the cache.
        /// </summary>
        private TELRETIA.Mobile.Core.Models.MobileFieldConfig GetMobileFieldConfig()
        {
            if (!string.IsNullOrWhiteSpace(ControlId) && PageId > 0 && GroupId != 0)
            {
                return _fieldDefFieldData.GetMobileFieldConfigByIdFromCache(ControlId, PageId, GroupId, DefaultText);
            }

            return null;
        }

        public FieldDefView()
        {
            InitializeComponent();
        }

        private static void HandleIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var fieldDefView = (FieldDefView)bindable;
            // Same object as fieldDefView, viewed as its base so the inherited IsVisible is set.
            var control = (ContentView)bindable;

            var mobileFieldConfig = fieldDefView.GetMobileFieldConfig();
            // Without a configuration, visibility follows the flag alone; with one, both must be
            // true, so configured IsVisible false with the flag true hides the control.
            if (mobileFieldConfig == null)
            {
                control.IsVisible = fieldDefView.FieldDefViewIsVisible;
            }
            else
            {
                control.IsVisible = mobileFieldConfig.IsVisible && fieldDefView.FieldDefViewIsVisible;
            }
        }

        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var fieldDefView = (FieldDefView)bindable;

            var mobileFieldConfig = fieldDefView.GetMobileFieldConfig();
            if (mobileFieldConfig == null)
            {
                // Until all three ids qualify, the caption keeps its XAML text and visibility is
                // not recomputed here.
                return;
            }

            Label label = GetFieldLabel(fieldDefView);

            // A blank configured name falls back to DefaultText.
            label.Text = !string.IsNullOrWhiteSpace(mobileFieldConfig.Name) ? mobileFieldConfig.Name : fieldDefView.DefaultText;

            // Visibility is recomputed because the configuration may have only now become
            // available, after the last id arrived.
            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }

        public static Label GetFieldLabel(FieldDefView control)
        {
            // Casts throw if Content is not a StackLayout or its first child is not a Label.
            var stackLayout = (StackLayout)control.Content;
            return (Label)stackLayout.Children[0];
        }

        private static void HandleLabelTextColorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            FieldDefView control = (FieldDefView)bindable;

            Label label = GetFieldLabel(control);
            label.TextColor = (Color)newvalue;
        }

        private static void HandleLabelLineBreakModeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            FieldDefView control = (FieldDefView)bindable;

            Label label = GetFieldLabel(control);
            // The line-break mode defaults to TailTruncation.
            label.LineBreakMode = (LineBreakMode)newvalue;
        }
    }
}
