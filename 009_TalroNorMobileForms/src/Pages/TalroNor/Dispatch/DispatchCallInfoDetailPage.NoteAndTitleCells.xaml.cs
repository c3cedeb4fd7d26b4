/*
 * Builds list cells for the dispatch call detail page: a note cell showing the bound Note text,
 * and a title cell with a thin separator above the bound Title. Styles are looked up in the page's
 * resources first, then the application's.
 */
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch {
    
    
    public partial class DispatchCallInfoDetailPage : BasePage {
        private object BuildNoteCell() {
            var viewCell = new ViewCell();
            var label = new Label();
            label.Style = FindStyle("EntryFieldLabel");
            // The "Note" path resolves against the cell's binding context.
            label.SetBinding(Label.TextProperty, "Note");
            viewCell.View = label;
            return viewCell;
        }
        
        private object BuildTitleCell() {
            var viewCell = new ViewCell();
            var grid = new Grid {
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Row 0 is the 3-unit separator strip; the label sits in row 1, which has no explicit
            // definition.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3) });
            var separator = new BoxView();
            separator.Style = FindStyle("FieldSeparator");
            grid.Children.Add(separator);
            var label = new Label();
            Grid.SetRow(label, 1);
            label.Style = FindStyle("EntryLabel");
            label.SetBinding(Label.TextProperty, "Title");
            grid.Children.Add(label);
            viewCell.View = grid;
            return viewCell;
        }
        
        private Style FindStyle(string key) {
            // A page-level style with the same key overrides the application-wide one.
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return (Style)value;
            }
            // If neither dictionary has the key, the application indexer throws instead of
            // returning null.
            return (Style)Application.Current.Resources[key];
        }
    }
}
