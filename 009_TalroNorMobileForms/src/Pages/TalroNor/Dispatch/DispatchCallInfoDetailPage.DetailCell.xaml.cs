/*
 * Builds the DataTemplate for the dispatch call detail page, whose cells show one dispatch call as
 * a vertical list of captioned fields separated by thin rules. Most controls bind to properties of
 * the item the cell displays. The map command and the visibility of both DocManButton controls
 * instead bind through the page to its own BindingContext, so one cell mixes item data with
 * page-model state. Styles, a margin and a converter are looked up by key in the page's Resources
 * each time the template creates a cell, so those keys must already exist by then.
 */
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch
{
    public partial class DispatchCallInfoDetailPage : BasePage
    {
        /// <summary>
        /// Returns a template rather than a cell. The lambda runs once for every cell the list asks
        /// for, so each cell gets its own new controls and bindings, and no control is shared
        /// between cells.
        /// </summary>
        internal DataTemplate LoadDataTemplate()
        {
            return
                new DataTemplate(() =>
                {
                    // A binding with only a path, like this one, resolves against the cell's
                    // BindingContext, which is the item the cell is showing.
                    var dispatchNumberLabel = new Label { Style = (Style) Resources["EntryFieldLabel"] };
                    dispatchNumberLabel.SetBinding(Label.TextProperty, new Binding("DispatchCallNumber"));

                    var priorityColorBox = new BoxView
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    // The box fills the first column of the priority grid, which is 20 wide, in a
                    // row 20 high, so PriorityColor appears as a small square swatch.
                    priorityColorBox.SetBinding(VisualElement.BackgroundColorProperty, new Binding("PriorityColor"));

                    var priorityLabel = new Label { Style = (Style) Resources["EntryFieldLabel"] };
                    // The label goes in column 2, after the 20-unit swatch column and the 3-unit
                    // column. The swatch has no column set, so it stays in column 0.
                    Grid.SetColumn(priorityLabel, 2);
                    priorityLabel.SetBinding(Label.TextProperty, new Binding("DispatchCallPriority"));

                    // The label gets both the item's call time and its GroupId. The dispatched
                    // time near the end of the cell is bound the same way.
                    var callDateTimeLabel = new DateTimeGroupFormatLabel { Style = (Style) Resources["EntryFieldLabel"] };
                    callDateTimeLabel.SetBinding(DateTimeGroupFormatLabel.DateProperty, new Binding("DispatchCallDateTime"));
                    callDateTimeLabel.SetBinding(DateTimeGroupFormatLabel.GroupIdProperty, new Binding("GroupId"));

                    var finalCallTypeLabel = new Label { Style = (Style) Resources["EntryFieldLabel"] };
                    finalCallTypeLabel.SetBinding(Label.TextProperty, new Binding("DispatchFinalCallType"));

                    var callTypeDocManButton = new DocManButton();
                    // DispatchFinalCallType feeds both the text label above and this button,
                    // together with the item's GroupId.
                    callTypeDocManButton.SetBinding(DocManButton.CallTypeProperty, new Binding("DispatchFinalCallType"));
                    callTypeDocManButton.SetBinding(DocManButton.GroupIdProperty, new Binding("GroupId"));
                    // With source: this the path starts at the page, so
                    // BindingContext.IsRemovedLabelVisible reads the page model, not the item. The
                    // value passes through the converter stored under Negate before it sets
                    // visibility.
                    callTypeDocManButton.SetBinding(VisualElement.IsVisibleProperty,
                        new Binding("BindingContext.IsRemovedLabelVisible", converter: (IValueConverter) Resources["Negate"], source: this));

                    var locationLabel = new Label
                    {
                        Style = (Style) Resources["EntryFieldLabel"],
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Start
                    };
                    // Column 0 is the 9-star column. Beside the 1.5-star column it gets 9/10.5 of
                    // the width: for example 300 of 350 units, which leaves 50 for the map button.
                    Grid.SetColumn(locationLabel, 0);
                    locationLabel.SetBinding(Label.TextProperty, new Binding("DispatchCallLocation"));

                    // The icon is made from the file-name string by ImageSourceConverter, the same
                    // conversion XAML uses for a Source attribute.
                    var mapButton = new ImageButton
                    {
                        Source = (ImageSource)(new ImageSourceConverter()).ConvertFromInvariantString("tab_address.png"),
                        Padding = new Thickness(10),
                        Aspect = Aspect.AspectFill
                    };
                    Grid.SetColumn(mapButton, 1);
                    // The command comes from the page model through the page. Visibility, on the
                    // next line, comes from the item's HasGeolocation, so each call shows or hides
                    // the button on its own.
                    mapButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.GoToMapCommand", source: this));
                    mapButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasGeolocation"));

                    // Unlike the call-type button, this one is given a LocationId instead of a
                    // CallType. Its visibility uses the same page-level binding through Negate.
                    var locationDocManButton = new DocManButton();
                    locationDocManButton.SetBinding(DocManButton.GroupIdProperty, new Binding("GroupId"));
                    locationDocManButton.SetBinding(VisualElement.IsVisibleProperty,
                        new Binding("BindingContext.IsRemovedLabelVisible", converter: (IValueConverter) Resources["Negate"], source: this));
                    locationDocManButton.SetBinding(DocManButton.LocationIdProperty, new Binding("LocationId"));

                    // The separator, caption and address sit in their own grid, so the whole
                    // address block can be hidden as one unit.
                    var addressSeparator = new BoxView { Style = (Style) Resources["FieldSeparator"] };
                    Grid.SetRow(addressSeparator, 0);

                    var addressCaptionLabel = new Label { Style = (Style) Resources["EntryLabel"], Text = "Location Address" };
                    Grid.SetRow(addressCaptionLabel, 1);

                    var addressLabel = new Label { Style = (Style) Resources["EntryFieldLabel"] };
                    Grid.SetRow(addressLabel, 2);
                    addressLabel.SetBinding(Label.TextProperty, new Binding("DispatchCallLocationAddress"));

                    // The rows are a 1-unit row for the separator rule, an auto-height row for the
                    // caption and a star row that gives the address text the remaining height.
                    // Each child has its row set explicitly.
                    var addressGrid = new Grid
                    {
                        Padding = new Thickness(0),
                        ColumnSpacing = 0,
                        RowSpacing = 6,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Star }
                        },
                        RowDefinitions =
                        {
                            new RowDefinition { Height = new GridLength(1) },
                            new RowDefinition { Height = GridLength.Auto },
                            new RowDefinition { Height = GridLength.Star },
                        },
                        Children =
                        {
                            addressSeparator,
                            addressCaptionLabel,
                            addressLabel
                        }
                    };
                    // This binding has no source, so it reads UseSpecificLocationAddressFormat
                    // from the item, not from the page model, through the Negate converter.
                    addressGrid.SetBinding(VisualElement.IsVisibleProperty,
                        new Binding("UseSpecificLocationAddressFormat", converter: (IValueConverter) Resources["Negate"]));

                    var specificLocationLabel = new Label { Style = (Style) Resources["EntryFieldLabel"] };
                    specificLocationLabel.SetBinding(Label.TextProperty, new Binding("DispatchCallSpecificLocation"));

                    var dispatchedDateTimeLabel = new DateTimeGroupFormatLabel { Style = (Style) Resources["EntryFieldLabel"] };
                    dispatchedDateTimeLabel.SetBinding(DateTimeGroupFormatLabel.DateProperty, new Binding("DispatchedDateTime"));
                    dispatchedDateTimeLabel.SetBinding(DateTimeGroupFormatLabel.GroupIdProperty, new Binding("GroupId"));

                    // The StackLayout order is the top-to-bottom order on screen. Each field is a
                    // fixed caption, its bound value and a FieldSeparator rule. The Location field
                    // also holds its DocManButton and the address block before its rule. The last
                    // field, Dispatched Date/Time, has no rule after it.
                    return new ViewCell
                    {
                        View = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Children =
                            {
                                new Label { Style = (Style) Resources["EntryLabel"], Text = "Dispatch Number" },
                                dispatchNumberLabel,
                                new BoxView { Style = (Style) Resources["FieldSeparator"] },

                                new Label { Style = (Style) Resources["EntryLabel"], Text = "Priority" },
                                new Grid
                                {
                                    Margin = (Thickness) Resources["LabelMargin"],
                                    ColumnDefinitions =
                                    {
                                        new ColumnDefinition { Width = new GridLength(20) },
                                        new ColumnDefinition { Width = new GridLength(3) }
                                    },
                                    RowDefinitions =
                                    {
                                        new RowDefinition { Height = new GridLength(20) },
                                    },
                                    Children =
                                    {
                                        priorityColorBox,
                                        priorityLabel
                                    }
                                },
                                new BoxView { Style = (Style) Resources["FieldSeparator"] },

                                new Label { Style = (Style) Resources["EntryLabel"], Text = "Call Date/Time" },
                                callDateTimeLabel,
                                new BoxView { Style = (Style) Resources["FieldSeparator"] },

                                new Label { Style = (Style) Resources["EntryLabel"], Text = "Final Call Type" },
                                finalCallTypeLabel,
                                callTypeDocManButton,
                                new BoxView { Style = (Style) Resources["FieldSeparator"] },

                                new Label { Style = (Style) Resources["EntryLabel"], Text = "Location" },
                                new Grid
                                {
                                    ColumnDefinitions =
                                    {
                                        new ColumnDefinition { Width = new GridLength(9, GridUnitType.Star) },
                                        new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) },
                                    },
                                    Children =
                                    {
                                        locationLabel,
                                        mapButton
                                    }
                                },
                                locationDocManButton,
                                addressGrid,
                                new BoxView { Style = (Style) Resources["FieldSeparator"] },

                                new Label { Style = (Style) Resources["EntryLabel"], Text = "Specific Location" },
                                specificLocationLabel,
                                new BoxView { Style = (Style) Resources["FieldSeparator"] },

                                new Label { Style = (Style) Resources["EntryLabel"], Text = "Dispatched Date/Time" },
                                dispatchedDateTimeLabel
                            },
                        }
                    };
                });
        }
    }
}
