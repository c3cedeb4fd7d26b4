/*
 * Cuts an editor's text back to MaxLength characters each time the text changes. A MaxLength of
 * zero, the default, switches the limit off.
 */
using Xamarin.Forms;

namespace Common.Mobile.Forms.Behaviors
{
    /// <summary>
    /// Keeps an editor's text within MaxLength characters: longer text is cut back.
    /// </summary>
    public class EditorLengthValidatorBehavior : Behavior<Editor>
    {
        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(EditorLengthValidatorBehavior), 0);

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        protected override void OnAttachedTo(Editor bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Editor bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var editor = (Editor)sender;
            // Example: with MaxLength 5, typing "abcdefg" sets Text to "abcde". That raises
            // TextChanged again, but 5 is not over 5, so the handler stops there.
            if (MaxLength > 0 && e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
            {
                editor.Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }
    }
}
