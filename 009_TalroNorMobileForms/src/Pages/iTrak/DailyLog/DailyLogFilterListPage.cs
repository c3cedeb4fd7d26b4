/*
 * Builds the daily log list page in code. The page shows a list of result cards, an empty-state
 * message and an Add button, plus a full-screen filter overlay for sort order and date range.
 * Every control binds by property name to the page's binding context, so data and commands come
 * from there. The list and the filter panel share the same full bounds in an AbsoluteLayout, and
 * the filter panel is added last, so it covers the list while IsFilterVisible is true.
 */
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Behaviors;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Controls.iTrak;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    /// <summary>
    ///  DailyLogFilterList page - layout part.
    /// </summary>
    public partial class DailyLogFilterListPage : BasePage
    {
        /// <summary>
        /// The sort picker's command fires on Unfocused on iOS and on SelectedIndexChanged on
        /// Android; on any other platform no behavior is attached, so changing the sort runs no
        /// command.
        /// </summary>
        private void InitializeComponent()
        {
            var filterToolbarItem = new ToolbarItem();
            filterToolbarItem.SetBinding(MenuItem.TextProperty, "FilterAction");
            filterToolbarItem.SetBinding(MenuItem.CommandProperty, "ToggleFilterCommand");
            ToolbarItems.Add(filterToolbarItem);

            var rootLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // List area
            var mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(mainLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(mainLayout, AbsoluteLayoutFlags.All);

            var noRecordsLayout = new StackLayout();
            noRecordsLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("DailyLogList.Count", converter: GetResource<IValueConverter>("IsZeroOrLess")));

            var noRecordsWithAddLabel = new Label
            {
                Style = GetResource<Style>("NoRecordsFoundLabel"),
                Text = "No records found, tap 'Filter' or tap 'Add' to begin."
            };
            noRecordsWithAddLabel.SetBinding(VisualElement.IsVisibleProperty, "HasCreatePermission");
            noRecordsLayout.Children.Add(noRecordsWithAddLabel);

            var noRecordsLabel = new Label
            {
                Style = GetResource<Style>("NoRecordsFoundLabel"),
                Text = "No records found, tap 'Filter'."
            };
            noRecordsLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("HasCreatePermission", converter: GetResource<IValueConverter>("Negate")));
            noRecordsLayout.Children.Add(noRecordsLabel);
            mainLayout.Children.Add(noRecordsLayout);

            var dailyLogListView = new ListView
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(LoadDailyLogTemplate)
            };
            dailyLogListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "DailyLogList");
            dailyLogListView.SetBinding(ListView.SelectedItemProperty, "SelectedDailyLog", BindingMode.TwoWay);
            mainLayout.Children.Add(dailyLogListView);

            var loadingIndicator = new ActivityIndicator
            {
                Margin = new Thickness(0, 10),
                Color = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 10,
                VerticalOptions = LayoutOptions.End
            };
            loadingIndicator.SetBinding(VisualElement.IsEnabledProperty, "IsLoading");
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            mainLayout.Children.Add(loadingIndicator);

            var addButton = new Button
            {
                Text = "Add",
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            addButton.SetBinding(Button.CommandProperty, "AddDailyLogCommand");
            addButton.SetBinding(VisualElement.IsVisibleProperty, "HasCreatePermission");
            mainLayout.Children.Add(addButton);

            rootLayout.Children.Add(mainLayout);

            // Filter panel
            var filterLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetResource<Color>("DarkBackgroundColor")
            };
            AbsoluteLayout.SetLayoutBounds(filterLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(filterLayout, AbsoluteLayoutFlags.All);
            filterLayout.SetBinding(VisualElement.IsVisibleProperty, "IsFilterVisible");

            var filterScrollView = new ScrollView();
            var filterContentLayout = new StackLayout();

            var sortByLabel = new Label
            {
                Text = "Sort By",
                Style = GetResource<Style>("MediumSizeLabel")
            };
            filterContentLayout.Children.Add(sortByLabel);

            var sortGrid = new Grid
            {
                Margin = GetResource<Thickness>("DefaultMargin")
            };
            sortGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            sortGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            sortGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            var sortPicker = new Picker();
            sortPicker.SetBinding(Picker.ItemsSourceProperty, "SortTextList");
            sortPicker.SetBinding(Picker.SelectedItemProperty, "CurrentSortItem");

            var sortChangedBehavior = new EventToCommandBehavior();
            sortChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SortChangedCommand");
            if (Device.RuntimePlatform == Device.iOS)
            {
                sortChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
                sortPicker.Behaviors.Add(sortChangedBehavior);
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                sortChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "SelectedIndexChanged");
                sortPicker.Behaviors.Add(sortChangedBehavior);
            }
            sortGrid.Children.Add(sortPicker);

            var sortFrame = new Frame
            {
                Style = GetResource<Style>("SortFrame"),
                Padding = new Thickness(2, 5)
            };
            Grid.SetColumn(sortFrame, 1);

            var sortLayout = new StackLayout
            {
                Style = GetResource<Style>("SortLayout")
            };
            var sortTapGesture = new TapGestureRecognizer();
            sortTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "IsDescendingCommand");
            sortLayout.GestureRecognizers.Add(sortTapGesture);

            var arrowDownLabel = new Label
            {
                Text = GetResource<string>("FaArrowDown"),
                Style = GetResource<Style>("FaSortIconLabel")
            };
            arrowDownLabel.SetBinding(VisualElement.IsVisibleProperty, "IsDescending");
            sortLayout.Children.Add(arrowDownLabel);

            var arrowUpLabel = new Label
            {
                Text = GetResource<string>("FaArrowUp"),
                Style = GetResource<Style>("FaSortIconLabel")
            };
            arrowUpLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsDescending", converter: GetResource<IValueConverter>("Negate")));
            sortLayout.Children.Add(arrowUpLabel);

            var sortDirectionLabel = new Label
            {
                Style = GetResource<Style>("FaSortIconText")
            };
            sortDirectionLabel.SetBinding(Label.TextProperty, "IsDescendingText");
            sortLayout.Children.Add(sortDirectionLabel);

            sortFrame.Content = sortLayout;
            sortGrid.Children.Add(sortFrame);
            filterContentLayout.Children.Add(sortGrid);

            filterContentLayout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });

            var filterByLabel = new Label
            {
                Text = "Filter By",
                Style = GetResource<Style>("MediumSizeLabel")
            };
            filterContentLayout.Children.Add(filterByLabel);

            var dateRangeField = new FieldDefView();
            dateRangeField.SetValue(FieldDefView.ControlIdProperty, "qdDateSelection");
            dateRangeField.SetValue(FieldDefView.PageIdProperty, 999);
            dateRangeField.SetValue(FieldDefView.DefaultTextProperty, "Date Range");

            var dateRangeLayout = new StackLayout();
            var dateRangePicker = new QuickITrakDateTimePicker();
            dateRangePicker.SetBinding(QuickITrakDateTimePicker.StartDateTimeProperty, "CurrentFilters.StartDateTime", BindingMode.OneWayToSource);
            dateRangePicker.SetBinding(QuickITrakDateTimePicker.EndDateTimeProperty, "CurrentFilters.EndDateTime", BindingMode.OneWayToSource);
            dateRangePicker.Margin = GetResource<Thickness>("DefaultMargin");
            dateRangeLayout.Children.Add(dateRangePicker);
            dateRangeLayout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });
            dateRangeField.Field = dateRangeLayout;
            filterContentLayout.Children.Add(dateRangeField);

            filterContentLayout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });

            filterScrollView.Content = filterContentLayout;
            filterLayout.Children.Add(filterScrollView);

            var buttonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End
            };
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var cancelButton = new Button
            {
                Text = "Cancel",
                CommandParameter = "Cancel"
            };
            cancelButton.SetBinding(Button.CommandProperty, "CloseCommand");
            buttonGrid.Children.Add(cancelButton);

            var applyButton = new Button
            {
                Text = "Apply",
                CommandParameter = "Apply",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = GetResource<Style>("PrimaryButton")
            };
            Grid.SetColumn(applyButton, 1);
            applyButton.SetBinding(Button.CommandProperty, "CloseCommand");
            buttonGrid.Children.Add(applyButton);

            filterLayout.Children.Add(buttonGrid);
            rootLayout.Children.Add(filterLayout);

            Content = rootLayout;
        }

        /// <summary>
        /// A result's card: a grey bar, then its number, date, location, topic and creator, each
        /// shown only when it has text.
        /// </summary>
        private object LoadDailyLogTemplate()
        {
            var detailsLayout = new StackLayout
            {
                Padding = new Thickness(0, 10),
                Spacing = 3,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            detailsLayout.Children.Add(CreateCardLabel("Number", true, true));
            detailsLayout.Children.Add(CreateCardLabel("DailyLogFormattedDateTime", true, true));
            detailsLayout.Children.Add(CreateCardLabel("LocationSubLocation", false, false));
            detailsLayout.Children.Add(CreateCardLabel("Topic", false, false));
            detailsLayout.Children.Add(CreateCardLabel("CreatedBy", true, false));

            var cardLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cardLayout.Children.Add(new BoxView { BackgroundColor = GetResource<Color>("MelberelLtGrayColor"), WidthRequest = 3 });
            cardLayout.Children.Add(detailsLayout);

            return new ViewCell { View = new CardView { CardContent = cardLayout } };
        }

        private Label CreateCardLabel(string path, bool noWrap, bool dynamicStyle)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            label.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(path, converter: GetResource<IValueConverter>("NullOrWhiteSpace"), converterParameter: "false"));

            if (noWrap)
                label.LineBreakMode = LineBreakMode.NoWrap;

            // A dynamic resource keeps the style in step with later changes to the resource, while
            // the else branch reads it once and may get null.
            if (dynamicStyle)
                label.SetDynamicResource(VisualElement.StyleProperty, "CardBodyLabel");
            else
                label.Style = GetResource<Style>("CardBodyLabel");

            return label;
        }

        /// <summary>
        /// Page resources win over application resources. A missing key returns default(T), and a
        /// value of the wrong type throws on the cast.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (T)value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return (T)value;
            return default(T);
        }
    }
}
