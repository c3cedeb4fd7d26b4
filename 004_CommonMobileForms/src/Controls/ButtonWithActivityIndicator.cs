/*
 * Wraps a Button and an ActivityIndicator in one view. Its bindable properties forward text,
 * color, style and command to the inner button from their change callbacks. IsBusy swaps which of
 * the two is visible.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    /// <summary>
    /// A button that shows a spinner in its place while IsBusy.
    /// </summary>
    public class ButtonWithActivityIndicator : ContentView
    {
        /// <summary>
        /// The value reaches the inner button only through this callback; setting _button.Text
        /// directly would not update the bindable Text value.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ButtonWithActivityIndicator), null,
                propertyChanged: (b, o, n) => ((ButtonWithActivityIndicator)b)._button.Text = (string)n);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ButtonWithActivityIndicator), Color.Default,
                propertyChanged: (b, o, n) => ((ButtonWithActivityIndicator)b)._button.TextColor = (Color)n);

        public static readonly BindableProperty ButtonStyleProperty =
            BindableProperty.Create(nameof(ButtonStyle), typeof(Style), typeof(ButtonWithActivityIndicator), null,
                propertyChanged: (b, o, n) => ((ButtonWithActivityIndicator)b)._button.Style = (Style)n);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ButtonWithActivityIndicator), null,
                propertyChanged: (b, o, n) => ((ButtonWithActivityIndicator)b)._button.Command = (ICommand)n);

        /// <summary>
        /// Every change of IsBusy re-applies the visibility of both children from its new value.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(ButtonWithActivityIndicator), false,
                propertyChanged: (b, o, n) => ((ButtonWithActivityIndicator)b).UpdateBusy());

        /// <summary>
        /// Both children are created in field initializers, so they exist before any property
        /// callback can reach them.
        /// </summary>
        private readonly Button _button = new Button();
        private readonly ActivityIndicator _indicator = new ActivityIndicator { IsVisible = false };

        public ButtonWithActivityIndicator()
        {
            // Neither child is given a row or column, so both share one Grid cell and the spinner
            // appears where the button was.
            Content = new Grid { Children = { _button, _indicator } };
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Style ButtonStyle
        {
            get => (Style)GetValue(ButtonStyleProperty);
            set => SetValue(ButtonStyleProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        private void UpdateBusy()
        {
            // Hiding the button while busy also keeps it from being tapped again, and the spinner
            // only runs while it is visible.
            _button.IsVisible = !IsBusy;
            _indicator.IsVisible = _indicator.IsRunning = IsBusy;
        }
    }
}
