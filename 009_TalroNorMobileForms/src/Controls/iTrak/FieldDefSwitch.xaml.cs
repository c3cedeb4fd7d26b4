/*
 * Wraps a caption label and a toggle switch in one bindable view and keeps the switch in step with
 * IsToggled in both directions. A tap reaches IsToggled through the Toggled handler, and values
 * set on IsToggled, for example by a two-way binding, are pushed back into the switch by
 * HandleToggleChanged. Changes to ControlId, PageId or DefaultText all refresh the caption from
 * DefaultText, and FieldDefSwitchIsVisible drives the view's own IsVisible.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.iTrak
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class FieldDefSwitch : ContentView
    {
        /// <summary>
        /// Defaults to true, so the view stays shown until a binding supplies false; its callback
        /// copies each new value into IsVisible.
        /// </summary>
        public static readonly BindableProperty FieldDefSwitchIsVisibleProperty =
            BindableProperty.Create(nameof(FieldDefSwitchIsVisible), typeof(bool), typeof(FieldDefSwitch), true, propertyChanged: HandleIsVisibleChanged, defaultBindingMode: BindingMode.OneWay);

        public bool FieldDefSwitchIsVisible
        {
            get => (bool)GetValue(FieldDefSwitchIsVisibleProperty);
            set => SetValue(FieldDefSwitchIsVisibleProperty, value);
        }

        /// <summary>
        /// ControlId, PageId and DefaultText share one callback, so a change to any of them
        /// rewrites the caption, always from DefaultText rather than from the value that changed.
        /// </summary>
        public static readonly BindableProperty ControlIdProperty =
            BindableProperty.Create(nameof(ControlId), typeof(string), typeof(FieldDefSwitch), null, BindingMode.OneWay, propertyChanged: HandleTextChanged);

        public string ControlId
        {
            get => (string)GetValue(ControlIdProperty);
            set => SetValue(ControlIdProperty, value);
        }

        public static readonly BindableProperty PageIdProperty =
            BindableProperty.Create(nameof(PageId), typeof(int), typeof(FieldDefSwitch), 0, BindingMode.OneWay, propertyChanged: HandleTextChanged);

        public int PageId
        {
            get => (int)GetValue(PageIdProperty);
            set => SetValue(PageIdProperty, value);
        }

        public static readonly BindableProperty DefaultTextProperty =
            BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(FieldDefSwitch), null, BindingMode.OneWay, propertyChanged: HandleTextChanged);

        public string DefaultText
        {
            get => (string)GetValue(DefaultTextProperty);
            set => SetValue(DefaultTextProperty, value);
        }

        /// <summary>
        /// Two-way so that a tap flows back to the binding source. The round trip with the switch
        /// stops because a bindable property only runs its callback when the value really differs:
        /// a tap to true sets IsToggled to true, which pushes true into a switch already showing
        /// true, so no second Toggled event follows.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(FieldDefSwitch), default(bool), BindingMode.TwoWay, propertyChanged:HandleToggleChanged);

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        public FieldDefSwitch()
        {
            InitializeComponent();
            // SwitchControl is assigned inside InitializeComponent, so the subscription has to
            // come after it.
            SwitchControl.Toggled += SwitchControl_Toggled;
        }

        private void SwitchControl_Toggled(object sender, ToggledEventArgs e)
        {
            IsToggled = e.Value;
        }

        private static void HandleIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ContentView)bindable;
            var newBool = (bool)newValue;
            control.IsVisible = newBool;
        }

        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefSwitch)bindable;
            var fieldLabel = GetFieldLabel(control);
            // A null DefaultText clears the caption.
            fieldLabel.Text = control.DefaultText;
        }

        private static void HandleToggleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefSwitch)bindable;
            var switchControl = GetSwitch(control);
            switchControl.IsToggled = (bool)newValue;
        }

        /// <summary>
        /// Depends on the XAML order: the StackLayout must hold the label at index 0 and the switch
        /// at index 1, or these casts throw InvalidCastException.
        /// </summary>
        private static Label GetFieldLabel(FieldDefSwitch control)
        {
            var stackLayout = (StackLayout)control.Content;
            return (Label)stackLayout.Children[0];
        }

        private static Switch GetSwitch(FieldDefSwitch control)
        {
            var stackLayout = (StackLayout)control.Content;
            return (Switch)stackLayout.Children[1];
        }
    }
}
