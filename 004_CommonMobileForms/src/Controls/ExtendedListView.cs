/*
 * A ListView with a bindable HighlightSelected flag that defaults to true; the code here only
 * stores and exposes the value and does not act on it.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class ExtendedListView : ListView
    {
        public static readonly BindableProperty HighlightSelectedProperty =
            BindableProperty.Create(nameof(HighlightSelected), typeof(bool), typeof(ExtendedListView), true);

        public bool HighlightSelected
        {
            get => (bool)GetValue(HighlightSelectedProperty);
            set => SetValue(HighlightSelectedProperty, value);
        }
    }
}
