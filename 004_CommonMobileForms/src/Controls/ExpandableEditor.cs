/*
 * An Editor that asks the layout to measure it again on every text change, so its size can follow
 * its text.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class ExpandableEditor : Editor
    {
        public ExpandableEditor()
        {
            TextChanged += ResizeEditorText;
        }

        ~ExpandableEditor()
        {
            TextChanged -= ResizeEditorText;
        }

        void ResizeEditorText(object sender, TextChangedEventArgs e)
        {
            InvalidateMeasure();
        }
    } 
}
