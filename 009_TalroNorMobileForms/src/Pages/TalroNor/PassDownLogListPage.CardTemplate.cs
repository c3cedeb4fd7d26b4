using System.Collections.Generic;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages.TalroNor
{
    public partial class PassDownLogListPage : global::TalroNor.Mobile.Forms.Pages.BasePage {
        
        private sealed partial class dh {
            /// <summary>
            /// Builds one list card: a 7-row by 2-column grid inside a CardView inside a ViewCell.
            /// Column 0 holds the read-state bar and column 1 holds the header plus six field
            /// labels in rows 0 to 6. Every static resource used here must resolve, or
            /// GetStaticResource throws and no cell is produced.
            /// </summary>
            internal object LoadDataTemplate() {
                var __resourcesHolderViewCell = new ViewCell();
                var __resourcesHolderCardView = new global::Common.Mobile.Forms.Controls.CardView();
                var __resourcesHolderGrid = new Grid {
                    HorizontalOptions = LayoutOptions.Fill, 
                    Padding = new Thickness(0), 
                    Margin = new Thickness(0)};
                // The seven Auto rows line up with the row indexes 0 through 6 used below and with
                // the BoxView's row span of 7. Adding or removing a field means changing the row
                // count, the row indexes and the span together.
                __resourcesHolderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                __resourcesHolderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                __resourcesHolderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                __resourcesHolderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                __resourcesHolderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                __resourcesHolderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                __resourcesHolderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The Auto column is sized by the 4-unit BoxView, so the marker bar sets its width
                // and the Star column takes the rest.
                __resourcesHolderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                __resourcesHolderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var __BoxView = new BoxView {
                    WidthRequest = 4d};
                Grid.SetColumn(__BoxView, 0);
                // The span must cover all seven rows so the color bar runs the full height of the
                // card.
                Grid.SetRowSpan(__BoxView, 7);
                __BoxView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("IsReadColor"));
                __resourcesHolderGrid.Children.Add(__BoxView);

                var __StackLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal, 
                    Padding = new Thickness(0, 10, 0, 0)};
                Grid.SetColumn(__StackLayout, 1);
                Grid.SetRow(__StackLayout, 0);
                    var __label = new Label();
                    __label.Text = (string)GetStaticResource("FaCircleSolid");
                    __label.Style = (Style)GetStaticResource("FontAwesomeSmallCircleLabel");
                    __label.SetBinding(Label.TextColorProperty, new Binding("IsReadColor"));
                    // The dot shows only while IsRead is false. This depends on the "Negate"
                    // converter inverting the bool, so the dot marks unread entries and the bar
                    // above stays visible either way.
                    __label.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRead", converter: (IValueConverter)GetStaticResource("Negate")));
                    __StackLayout.Children.Add(__label);
                    var __FieldDefLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel {
                        HorizontalTextAlignment = TextAlignment.End};
                    __FieldDefLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("Type"));
                    // All seven FieldDefLabels share the same ControlId, PageId and GroupId
                    // wiring. Only Text and DefaultText change between them, and the per-page,
                    // per-group lookup is driven by these three values.
                    __FieldDefLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    __FieldDefLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    __FieldDefLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    // DefaultText is the label used when no configured label exists for this page
                    // and group.
                    __FieldDefLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Type");
                    __FieldDefLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    __FieldDefLabel.FontAttributes = FontAttributes.Bold;
                    __StackLayout.Children.Add(__FieldDefLabel);
                __resourcesHolderGrid.Children.Add(__StackLayout);

                    var __FieldDefLabel0 = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(__FieldDefLabel0, 1);
                    Grid.SetRow(__FieldDefLabel0, 1);
                    __FieldDefLabel0.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("ReferenceNumber"));
                    __FieldDefLabel0.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    __FieldDefLabel0.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    __FieldDefLabel0.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    __FieldDefLabel0.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Ref #");
                    __FieldDefLabel0.Style = (Style)GetStaticResource("CardBodyLabel");
                    __resourcesHolderGrid.Children.Add(__FieldDefLabel0);

                    var __FieldDefLabel1 = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(__FieldDefLabel1, 1);
                    Grid.SetRow(__FieldDefLabel1, 2);
                    __FieldDefLabel1.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("FormattedRecordDate"));
                    __FieldDefLabel1.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    __FieldDefLabel1.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    __FieldDefLabel1.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    __FieldDefLabel1.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Date/Time Reported");
                    __FieldDefLabel1.Style = (Style)GetStaticResource("CardBodyLabel");
                    // The reported-date row is hidden when HasFormattedRecordDate is false.
                    // Because the row height is Auto, a hidden label leaves no gap.
                    __FieldDefLabel1.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.IsVisibleProperty, new Binding("HasFormattedRecordDate"));
                    __resourcesHolderGrid.Children.Add(__FieldDefLabel1);

                    var __FieldDefLabel2 = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(__FieldDefLabel2, 1);
                    Grid.SetRow(__FieldDefLabel2, 3);
                    __FieldDefLabel2.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("Location"));
                    // Location and incident/activity type set AllowEmptyText to true, unlike the
                    // other fields, so an empty value here is displayed instead of being treated
                    // like the other fields.
                    __FieldDefLabel2.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.AllowEmptyTextProperty, true);
                    __FieldDefLabel2.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    __FieldDefLabel2.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    __FieldDefLabel2.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    __FieldDefLabel2.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Location");
                    __FieldDefLabel2.Style = (Style)GetStaticResource("CardBodyLabel");
                    __resourcesHolderGrid.Children.Add(__FieldDefLabel2);

                    var __FieldDefLabel3 = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(__FieldDefLabel3, 1);
                    Grid.SetRow(__FieldDefLabel3, 4);
                    __FieldDefLabel3.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("IncidentActivityType"));
                    __FieldDefLabel3.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.AllowEmptyTextProperty, true);
                    __FieldDefLabel3.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    __FieldDefLabel3.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    __FieldDefLabel3.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    __FieldDefLabel3.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Incident/Activity Type");
                    __FieldDefLabel3.Style = (Style)GetStaticResource("CardBodyLabel");
                    __resourcesHolderGrid.Children.Add(__FieldDefLabel3);

                    var __FieldDefLabel4 = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(__FieldDefLabel4, 1);
                    Grid.SetRow(__FieldDefLabel4, 5);
                    __FieldDefLabel4.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("FormattedExpirationDate"));
                    __FieldDefLabel4.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    __FieldDefLabel4.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    __FieldDefLabel4.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    __FieldDefLabel4.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Expiration");
                    __FieldDefLabel4.Style = (Style)GetStaticResource("CardBodyLabel");
                    // The expiration row follows the same rule as the reported date: it is bound
                    // to HasFormattedExpirationDate and collapses through its Auto row when false.
                    __FieldDefLabel4.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.IsVisibleProperty, new Binding("HasFormattedExpirationDate"));
                    __resourcesHolderGrid.Children.Add(__FieldDefLabel4);

                    var __FieldDefLabel5 = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel {
                        // The bottom padding sits on the last row so the spacing stays at the foot
                        // of the card. If another row is added after this one, the padding should
                        // move to the new last row.
                        Padding = new Thickness(0, 0, 0, 10)};
                    Grid.SetColumn(__FieldDefLabel5, 1);
                    Grid.SetRow(__FieldDefLabel5, 6);
                    __FieldDefLabel5.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("GroupName"));
                    __FieldDefLabel5.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    __FieldDefLabel5.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    __FieldDefLabel5.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    __FieldDefLabel5.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Group Name");
                    __FieldDefLabel5.Style = (Style)GetStaticResource("CardBodyLabel");
                    __resourcesHolderGrid.Children.Add(__FieldDefLabel5);

                // The grid is assigned as the CardView's content and the CardView as the cell's
                // View. The ViewCell is what the list uses as a row.
                __resourcesHolderCardView.CardContent = __resourcesHolderGrid;
                __resourcesHolderViewCell.View = __resourcesHolderCardView;
                return __resourcesHolderViewCell;
            }

            /// <summary>
            /// Looks a key up in each entry of parentValues in order and returns the first match,
            /// so a resource defined closer in the list wins over one of the same key defined
            /// later. Application.Current is checked only after every parent has missed. A key
            /// found nowhere throws KeyNotFoundException instead of returning null, so a misspelled
            /// or removed resource key shows up at template load rather than as a blank label.
            /// </summary>
            private object GetStaticResource(string key) {
                foreach (object parent in parentValues) {
                    ResourceDictionary resources;
                    if (parent is VisualElement element)
                        resources = element.Resources;
                    else if (parent is Application application)
                        resources = application.Resources;
                    else
                        resources = parent as ResourceDictionary;
                    // Parents that are neither VisualElement, Application nor ResourceDictionary
                    // give null here and are skipped.
                    if (resources != null && resources.TryGetValue(key, out object value))
                        return value;
                }
                // The null-conditional covers the case where no Application exists yet, such as
                // when the template is built outside a running app.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
