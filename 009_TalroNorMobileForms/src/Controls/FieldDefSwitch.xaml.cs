/*
 * A Xamarin.Forms view pairing a label with a switch, whose label text and visibility come from a
 * cached field configuration looked up by ControlId, PageId and GroupId. A change to any of those
 * keys or to DefaultText re-runs the lookup, sets the label to the configured name or DefaultText,
 * then recomputes visibility. A change to FieldDefSwitchIsVisible recomputes visibility alone.
 * IsToggled stays in step with the inner switch both ways: the switch's Toggled event writes it,
 * and setting it pushes the value into the switch.
 */
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class FieldDefSwitch : ContentView
    {
        #region Private

        /// <summary>
        /// Resolved from the DI container once per instance, when the field initializer runs.
        /// </summary>
        private FieldDefFieldData _fieldDefFieldData = Common.Mobile.Core.Utilities.DI.Get<FieldDefFieldData>();

        #endregion Private

        #region Binding Properties

        public bool FieldDefSwitchIsVisible
        {
            get { return (bool)GetValue(FieldDefSwitchIsVisibleProperty); }
            set { SetValue(FieldDefSwitchIsVisibleProperty, value); }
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

        public bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }

        #endregion Binding Properties

        #region Constructors

        public FieldDefSwitch()
        {
            InitializeComponent();

            // User toggles flow into IsToggled; its change callback then writes the same value
            // back to the switch, which already holds it.
            SwitchControl.Toggled += SwitchControl_Toggled;
        }

        #endregion Constructors

        #region Event Handlers

        private void SwitchControl_Toggled(object sender, ToggledEventArgs e)
        {
            IsToggled = e.Value;
        }

        #endregion Event Handlers

        #region Binding Methods

        private TELRETIA.Mobile.Core.Models.MobileFieldConfig GetMobileFieldConfig()
        {
            // The keys count as complete only when ControlId is non-blank, PageId is positive and
            // GroupId is non-zero, so a negative GroupId is accepted. Bound properties arrive one
            // at a time, so early callbacks return null. For example, PageId 3 with GroupId still
            // 0 gives null.
            if (!string.IsNullOrWhiteSpace(ControlId) && PageId > 0 && GroupId != 0)
                return _fieldDefFieldData.GetMobileFieldConfigByIdFromCache(ControlId, PageId, GroupId, DefaultText);

            return null;
        }

        private static void HandleIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisControl = (FieldDefSwitch)bindable;
            var view = (ContentView)bindable;

            var mobileFieldConfig = thisControl.GetMobileFieldConfig();
            if (mobileFieldConfig == null)
            {
                // With no configuration, visibility follows FieldDefSwitchIsVisible alone.
                view.IsVisible = thisControl.FieldDefSwitchIsVisible;
                return;
            }

            // Both flags must be true. A config with IsVisible false hides the control even when
            // FieldDefSwitchIsVisible is true.
            view.IsVisible = mobileFieldConfig.IsVisible && thisControl.FieldDefSwitchIsVisible;
        }

        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisControl = (FieldDefSwitch)bindable;

            var mobileFieldConfig = thisControl.GetMobileFieldConfig();
            // While the keys are incomplete, the label and visibility are left as they were.
            if (mobileFieldConfig == null)
                return;

            var label = GetFieldLabel(thisControl);
            // A blank configured Name falls back to DefaultText, which may itself be null.
            label.Text = !string.IsNullOrWhiteSpace(mobileFieldConfig.Name) ? mobileFieldConfig.Name : thisControl.DefaultText;

            // New keys may select a different configuration, so visibility is recomputed against
            // it.
            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }

        private static void HandleToggleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisControl = (FieldDefSwitch)bindable;
            var switchControl = GetSwitch(thisControl);
            switchControl.IsToggled = (bool)newValue;
        }

        #endregion Binding Methods

        #region BindableProperty Static Fields

        /// <summary>
        /// Defaults to true, so the control shows until a configuration hides it.
        /// </summary>
        public static readonly BindableProperty FieldDefSwitchIsVisibleProperty =
          BindableProperty.Create(nameof(FieldDefSwitchIsVisible), typeof(bool), typeof(FieldDefSwitch), true, BindingMode.OneWay,
          propertyChanged: HandleIsVisibleChanged);

        public static readonly BindableProperty ControlIdProperty =
                   BindableProperty.Create(nameof(ControlId), typeof(string), typeof(FieldDefSwitch), null, BindingMode.OneWay,
                   propertyChanged: HandleTextChanged);

        public static readonly BindableProperty PageIdProperty =
                   BindableProperty.Create(nameof(PageId), typeof(int), typeof(FieldDefSwitch), 0, BindingMode.OneWay,
                   propertyChanged: HandleTextChanged);

        public static readonly BindableProperty GroupIdProperty =
                   BindableProperty.Create(nameof(GroupId), typeof(int), typeof(FieldDefSwitch), 0, BindingMode.OneWay,
                   propertyChanged: HandleTextChanged);

        public static readonly BindableProperty DefaultTextProperty =
                   BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(FieldDefSwitch), null, BindingMode.OneWay,
                   propertyChanged: HandleTextChanged);

        /// <summary>
        /// TwoWay, so user toggles written to IsToggled reach the bound source.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(FieldDefSwitch), false, BindingMode.TwoWay,
                propertyChanged: HandleToggleChanged);

        #endregion BindableProperty Static Fields

        #region Xaml Helper Methods

        /// <summary>
        /// Relies on the XAML content being a StackLayout with the label at index 0; any other
        /// layout makes the casts throw.
        /// </summary>
        private static Label GetFieldLabel(FieldDefSwitch control)
        {
            var stack = (StackLayout)control.Content;
            return (Label)stack.Children[0];
        }

        /// <summary>
        /// Same layout assumption as above, with the switch at index 1.
        /// </summary>
        private static Switch GetSwitch(FieldDefSwitch control)
        {
            var stack = (StackLayout)control.Content;
            return (Switch)stack.Children[1];
        }

        #endregion Xaml Helper Methods
    }
}
