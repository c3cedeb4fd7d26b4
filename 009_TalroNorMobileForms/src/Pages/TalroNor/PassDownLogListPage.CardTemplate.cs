/*
 * Builds the item template for the pass-down log list: one ViewCell that holds a CardView, whose
 * content is a grid of seven Auto rows and two columns. Column 0 holds a thin bar colored by the
 * item's read state. Column 1 stacks a header row (unread dot plus type) and six FieldDefLabels,
 * each bound to a property of the list item. Styles, glyphs and the converter come from
 * GetStaticResource. It searches parentValues in order, then Application.Current, and throws if a
 * key is missing. So LoadDataTemplate only succeeds where every key it asks for can be resolved.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages.TalroNor
{
    public partial class PassDownLogListPage : global::TalroNor.Mobile.Forms.Pages.BasePage {
        
        private sealed partial class CardTemplateLoader {
            /// <summary>
            /// Each call builds a fresh, unshared view tree. The bindings name no source, so they
            /// resolve against the cell's BindingContext, the list item bound to that row. Any
            /// unresolved resource key throws out of this method.
            /// </summary>
            internal object LoadDataTemplate() {
                var cell = new ViewCell();
                var card = new global::Common.Mobile.Forms.Controls.CardView();
                // The grid has seven Auto rows, one per content line. Column 0 is Auto, so it
                // sizes to the 4-unit bar, and the Star column 1 takes the remaining width. Adding
                // a line means adding a RowDefinition and raising the bar's row span to match.
                var grid = new Grid {
                    HorizontalOptions = LayoutOptions.Fill, 
                    Padding = new Thickness(0), 
                    Margin = new Thickness(0)};
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var readStateBar = new BoxView {
                    WidthRequest = 4d};
                Grid.SetColumn(readStateBar, 0);
                // A span of 7 equals the number of row definitions above, so the bar runs the full
                // height of the card. The two counts must be kept in step.
                Grid.SetRowSpan(readStateBar, 7);
                // The same IsReadColor binding also drives the unread dot's text color, so the bar
                // and the dot always show the same color.
                readStateBar.SetBinding(VisualElement.BackgroundColorProperty, new Binding("IsReadColor"));
                grid.Children.Add(readStateBar);

                // This top padding of 10 pairs with the bottom padding of 10 on the group name
                // label, framing the card's content vertically.
                var headerRow = new StackLayout {
                    Orientation = StackOrientation.Horizontal, 
                    Padding = new Thickness(0, 10, 0, 0)};
                Grid.SetColumn(headerRow, 1);
                Grid.SetRow(headerRow, 0);
                    var unreadDot = new Label();
                    // The glyph text and its style are both resource lookups. A missing key throws
                    // KeyNotFoundException while the template is being built.
                    unreadDot.Text = (string)GetStaticResource("FaCircleSolid");
                    unreadDot.Style = (Style)GetStaticResource("FontAwesomeSmallCircleLabel");
                    unreadDot.SetBinding(Label.TextColorProperty, new Binding("IsReadColor"));
                    // IsRead goes through the converter stored under the key Negate before it sets
                    // IsVisible. The dot's visibility therefore depends on that converter's
                    // output, not on IsRead directly.
                    unreadDot.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRead", converter: (IValueConverter)GetStaticResource("Negate")));
                    headerRow.Children.Add(unreadDot);
                    var typeLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel {
                        HorizontalTextAlignment = TextAlignment.End};
                    // Every FieldDefLabel in this template follows this pattern. Text is bound to
                    // one item property, PageId to FieldDefPageId and GroupId to GroupId, and
                    // ControlId and DefaultText are fixed per label. Only the bound property and
                    // the default text change from label to label.
                    typeLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("Type"));
                    typeLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    typeLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    typeLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    typeLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Type");
                    typeLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    // Bold is a local value, so it takes precedence over any FontAttributes setter
                    // in the CardBodyLabel style. This header label is bold while the body labels
                    // are not.
                    typeLabel.FontAttributes = FontAttributes.Bold;
                    headerRow.Children.Add(typeLabel);
                // The header row goes into row 0, column 1, after both of its children have been
                // added.
                grid.Children.Add(headerRow);

                    var referenceNumberLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(referenceNumberLabel, 1);
                    Grid.SetRow(referenceNumberLabel, 1);
                    referenceNumberLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("ReferenceNumber"));
                    referenceNumberLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    referenceNumberLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    referenceNumberLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    referenceNumberLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Ref #");
                    referenceNumberLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    grid.Children.Add(referenceNumberLabel);

                    var reportedDateLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(reportedDateLabel, 1);
                    Grid.SetRow(reportedDateLabel, 2);
                    reportedDateLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("FormattedRecordDate"));
                    reportedDateLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    reportedDateLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    reportedDateLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    reportedDateLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Date/Time Reported");
                    reportedDateLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    // When HasFormattedRecordDate is false, the label is hidden and its Auto row
                    // has no visible content to size it. The lines below then sit closer together,
                    // not leaving a gap.
                    reportedDateLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.IsVisibleProperty, new Binding("HasFormattedRecordDate"));
                    grid.Children.Add(reportedDateLabel);

                    var locationLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(locationLabel, 1);
                    Grid.SetRow(locationLabel, 3);
                    locationLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("Location"));
                    // AllowEmptyText is set to true only on this label and on the
                    // incident/activity type label. The other labels keep the control's default
                    // for that property.
                    locationLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.AllowEmptyTextProperty, true);
                    locationLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    locationLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    locationLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    locationLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Location");
                    locationLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    grid.Children.Add(locationLabel);

                    var incidentActivityTypeLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(incidentActivityTypeLabel, 1);
                    Grid.SetRow(incidentActivityTypeLabel, 4);
                    incidentActivityTypeLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("IncidentActivityType"));
                    incidentActivityTypeLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.AllowEmptyTextProperty, true);
                    incidentActivityTypeLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    incidentActivityTypeLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    incidentActivityTypeLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    incidentActivityTypeLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Incident/Activity Type");
                    incidentActivityTypeLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    grid.Children.Add(incidentActivityTypeLabel);

                    var expirationLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel();
                    Grid.SetColumn(expirationLabel, 1);
                    Grid.SetRow(expirationLabel, 5);
                    expirationLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("FormattedExpirationDate"));
                    expirationLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    expirationLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    expirationLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    expirationLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Expiration");
                    expirationLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    // Like the reported date, the expiration line is hidden whenever
                    // HasFormattedExpirationDate is false.
                    expirationLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.IsVisibleProperty, new Binding("HasFormattedExpirationDate"));
                    grid.Children.Add(expirationLabel);

                    var groupNameLabel = new global::TalroNor.Mobile.Forms.Controls.FieldDefLabel {
                        // The bottom padding of 10 on the last row balances the header row's top
                        // padding.
                        Padding = new Thickness(0, 0, 0, 10)};
                    Grid.SetColumn(groupNameLabel, 1);
                    Grid.SetRow(groupNameLabel, 6);
                    groupNameLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.TextProperty, new Binding("GroupName"));
                    groupNameLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.ControlIdProperty, "xxxx");
                    groupNameLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.PageIdProperty, new Binding("FieldDefPageId"));
                    groupNameLabel.SetBinding(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.GroupIdProperty, new Binding("GroupId"));
                    groupNameLabel.SetValue(global::TalroNor.Mobile.Forms.Controls.FieldDefLabel.DefaultTextProperty, "Group Name");
                    groupNameLabel.Style = (Style)GetStaticResource("CardBodyLabel");
                    grid.Children.Add(groupNameLabel);

                // The grid becomes the card's content, and the card becomes the cell's view. The
                // cell is returned as object, the return type of LoadDataTemplate.
                card.CardContent = grid;
                cell.View = card;
                return cell;
            }

            /// <summary>
            /// Resolves a resource key the way a StaticResource lookup would. It checks the entries
            /// of parentValues in order, then the current application's resources. The first match
            /// wins, so a key defined on an earlier entry shadows the same key defined later or at
            /// application level.
            /// </summary>
            private object GetStaticResource(string key) {
                foreach (object parent in parentValues) {
                    ResourceDictionary resources;
                    // Each entry is type-tested. A VisualElement or an Application gives its
                    // Resources. Anything else is tried as a ResourceDictionary, and the as-cast
                    // yields null for other types, so those entries are skipped by the null check
                    // below.
                    if (parent is VisualElement element)
                        resources = element.Resources;
                    else if (parent is Application application)
                        resources = application.Resources;
                    else
                        resources = parent as ResourceDictionary;
                    if (resources != null && resources.TryGetValue(key, out object value))
                        return value;
                }
                // The null-conditional guards against there being no current Application. In that
                // case the lookup falls straight through to the exception.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;
                // A missing key throws KeyNotFoundException, not null. The casts at each call site
                // therefore never see a null from a failed lookup.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
