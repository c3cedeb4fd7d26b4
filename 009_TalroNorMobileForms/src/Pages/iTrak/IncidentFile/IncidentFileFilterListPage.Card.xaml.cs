/*
 * Builds, in code, the list cell for incident files on this page. CreateIncidentFileCell puts a
 * thin colored stripe beside a column of labels and wraps them in a CardView inside a ViewCell.
 * Each label comes from CreateCardLabel, which binds both its text and its visibility to one
 * property path of the row's binding context. All color, style and converter lookups go through
 * FindResource.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TalroNor.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Controls;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
	public partial class IncidentFileFilterListPage : BasePage
	{
        protected override void OnDisappearing()
		{
			base.OnDisappearing();
		}

        private ViewCell CreateIncidentFileCell()
        {
            var cardLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // The 3-unit-wide BoxView draws the card's left edge stripe beside the details column.
            cardLayout.Children.Add(new BoxView
            {
                WidthRequest = 3d,
                BackgroundColor = (Color)FindResource("MelberelLtGrayColor")
            });

            var detailsLayout = new StackLayout
            {
                Padding = new Thickness(0d, 10d),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };

            // Labels stack in this order with no spacing between them. The first two never wrap
            // and follow live style changes; Status and CreatedBy never wrap but take the style
            // once.
            detailsLayout.Children.Add(CreateCardLabel("Number", true, true));
            detailsLayout.Children.Add(CreateCardLabel("IncidentFileFormattedDateTime", true, true));
            detailsLayout.Children.Add(CreateCardLabel("IncidentType", false, false));
            detailsLayout.Children.Add(CreateCardLabel("Specific", false, false));
            detailsLayout.Children.Add(CreateCardLabel("Category", false, false));
            detailsLayout.Children.Add(CreateCardLabel("Status", true, false));
            detailsLayout.Children.Add(CreateCardLabel("CreatedBy", true, false));

            cardLayout.Children.Add(detailsLayout);

            return new ViewCell
            {
                View = new CardView { CardContent = cardLayout }
            };
        }

        private Label CreateCardLabel(string path, bool noWrap, bool dynamicStyle)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(path));
            // Visibility binds to the same path through the NullOrWhiteSpace converter with
            // parameter "false", so the converter decides from the field's value whether the label
            // shows.
            label.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(path, converter: (IValueConverter)FindResource("NullOrWhiteSpace"), converterParameter: "false"));

            if (noWrap)
                label.LineBreakMode = LineBreakMode.NoWrap;

            // SetDynamicResource re-applies CardBodyLabel whenever that resource is replaced. The
            // else branch keeps the style found at creation, which is null if the key is missing.
            if (dynamicStyle)
                label.SetDynamicResource(VisualElement.StyleProperty, "CardBodyLabel");
            else
                label.Style = (Style)FindResource("CardBodyLabel");

            return label;
        }

        /// <summary>
        /// Looks up the page's own resources first, then the application's; returns null when
        /// neither has the key. Callers cast the result, so a missing "MelberelLtGrayColor" key
        /// throws when unboxed to Color.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }
	}
}
