/*
 * Builds a list cell that shows a contact's name, type and phone number on a card, with a thin
 * gray bar down its left edge. The three labels bind by property name to whatever binding context
 * the cell is given. Colors and styles come from a resource lookup that checks the page's
 * dictionary first, then the application's, and throws if neither has the key.
 */
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch;
using Common.Mobile.Forms.Controls;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch {
    public partial class DispatchCallInfoDetailPage : BasePage {
        private ViewCell CreateContactCell() {
            var grid = new Grid {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 3d
            };
            // Column 0 is fixed at 3 units to match the accent bar's width, and column 1 takes the
            // remaining width for the labels.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var accentBar = new BoxView {
                BackgroundColor = FindStaticResource<Color>("MelberelLtGrayColor"),
                WidthRequest = 3d
            };
            Grid.SetRow(accentBar, 0);
            // Spanning all three rows makes the bar run the full height of the card.
            Grid.SetRowSpan(accentBar, 3);
            Grid.SetColumn(accentBar, 0);
            grid.Children.Add(accentBar);

            // Only the first label has a top margin and only the last has a bottom margin, which
            // gives 6 units of padding inside the card.
            var nameLabel = new Label {
                Margin = new Thickness(0d, 6d, 0d, 0d),
                Style = FindStaticResource<Style>("CardBodyLabel")
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 1);
            // stringFormat puts a prefix before the bound value, so a ContactName of "Ann" is
            // shown as "Name: Ann".
            nameLabel.SetBinding(Label.TextProperty, "ContactName", stringFormat: "Name: {0}");
            grid.Children.Add(nameLabel);

            var typeLabel = new Label {
                Margin = new Thickness(0d),
                Style = FindStaticResource<Style>("CardBodyLabel")
            };
            Grid.SetRow(typeLabel, 1);
            Grid.SetColumn(typeLabel, 1);
            typeLabel.SetBinding(Label.TextProperty, "ContactType", stringFormat: "Type: {0}");
            grid.Children.Add(typeLabel);

            var phoneLabel = new Label {
                Margin = new Thickness(0d, 0d, 0d, 6d),
                Style = FindStaticResource<Style>("CardBodyLabel")
            };
            Grid.SetRow(phoneLabel, 2);
            Grid.SetColumn(phoneLabel, 1);
            phoneLabel.SetBinding(Label.TextProperty, "ContactPhoneNumber", stringFormat: "Phone: {0}");
            grid.Children.Add(phoneLabel);

            var card = new CardView {
                CardContent = grid
            };
            return new ViewCell {
                View = card
            };
        }

        /// <summary>
        /// A page resource overrides an application resource with the same key. If the stored value
        /// is not a T, the cast throws InvalidCastException.
        /// </summary>
        private T FindStaticResource<T>(string key) {
            if (Resources.TryGetValue(key, out var value)
                || (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))) {
                return (T)value;
            }
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
