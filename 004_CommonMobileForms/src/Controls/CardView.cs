/*
 * Hosts any view inside a rounded, shadowless Frame that the constructor creates once and sets as
 * Content; the change callbacks of CardContent and CardMargin copy each new value onto that frame.
 */
using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    /// <summary>
    /// A card: its content inside a rounded frame, with a margin around it.
    /// </summary>
    public class CardView : ContentView
    {
        public static readonly BindableProperty CardContentProperty =
            BindableProperty.Create(nameof(CardContent), typeof(View), typeof(CardView), null,
                propertyChanged: (b, o, n) => ((CardView)b)._frame.Content = (View)n);

        public static readonly BindableProperty CardMarginProperty =
            BindableProperty.Create(nameof(CardMargin), typeof(Thickness), typeof(CardView), new Thickness(8, 4),
                propertyChanged: (b, o, n) => ((CardView)b)._frame.Margin = (Thickness)n);

        private readonly Frame _frame;

        public CardView()
        {
            // Reading CardMargin here gives the default Thickness(8, 4), 8 left and right and 4
            // top and bottom, which no change callback would ever copy onto the frame.
            _frame = new Frame { Margin = CardMargin, Padding = new Thickness(10), CornerRadius = 4, HasShadow = false };
            Content = _frame;
        }

        public View CardContent
        {
            get => (View)GetValue(CardContentProperty);
            set => SetValue(CardContentProperty, value);
        }

        public Thickness CardMargin
        {
            get => (Thickness)GetValue(CardMarginProperty);
            set => SetValue(CardMarginProperty, value);
        }
    }
}
