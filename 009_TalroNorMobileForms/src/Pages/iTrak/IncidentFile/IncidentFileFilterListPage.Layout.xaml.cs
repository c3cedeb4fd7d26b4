/*
 * Builds the incident file list page in code: a bound list with empty-state messages, loading
 * indicator and Add button, overlaid by a full-size filter panel for sorting and date range.
 */
using Common.Mobile.Core;
using Common.Mobile.Forms.Behaviors;
using TalroNor.Mobile.Forms.Controls.iTrak;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    public partial class IncidentFileFilterListPage : BasePage
    {
        #region Private Methods

        private void InitializeComponent()
        {
            Title = "Incident Files";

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
            var listLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(listLayout, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(listLayout, AbsoluteLayoutFlags.All);

            var noRecordsLayout = new StackLayout();
            noRecordsLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IncidentFileList.Count", converter: GetResource<IValueConverter>("IsZeroOrLess")));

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

            listLayout.Children.Add(noRecordsLayout);

            var incidentFileListView = new ListView
            {
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            incidentFileListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "IncidentFileList");
            incidentFileListView.HasUnevenRows = true;
            incidentFileListView.SeparatorVisibility = SeparatorVisibility.None;
            incidentFileListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedIncidentFile", BindingMode.TwoWay));
            incidentFileListView.ItemTemplate = new DataTemplate(CreateIncidentFileCell);
            listLayout.Children.Add(incidentFileListView);

            var loadingIndicator = new ActivityIndicator
            {
                Margin = new Thickness(0d, 10d)
            };
            loadingIndicator.SetBinding(VisualElement.IsEnabledProperty, "IsLoading");
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            loadingIndicator.Color = Color.White;
            loadingIndicator.HorizontalOptions = LayoutOptions.CenterAndExpand;
            loadingIndicator.HeightRequest = 10d;
            loadingIndicator.VerticalOptions = LayoutOptions.End;
            listLayout.Children.Add(loadingIndicator);

            var addButton = new Button
            {
                Text = "Add",
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            addButton.SetBinding(Button.CommandProperty, "AddIncidentFileCommand");
            addButton.SetBinding(VisualElement.IsVisibleProperty, "HasCreatePermission");
            listLayout.Children.Add(addButton);

            rootLayout.Children.Add(listLayout);

            // Filter panel
            var filterLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(filterLayout, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(filterLayout, AbsoluteLayoutFlags.All);
            filterLayout.SetBinding(VisualElement.IsVisibleProperty, "IsFilterVisible");
            filterLayout.BackgroundColor = GetResource<Color>("DarkBackgroundColor");

            var filterScrollView = new ScrollView();
            var filterContentLayout = new StackLayout();

            filterContentLayout.Children.Add(new Label
            {
                Text = "Sort By",
                Style = GetResource<Style>("MediumSizeLabel")
            });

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

            var iosSortBehavior = new EventToCommandBehavior();
            iosSortBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SortChangedCommand");
            iosSortBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");

            var androidSortBehavior = new EventToCommandBehavior();
            androidSortBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SortChangedCommand");
            androidSortBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "SelectedIndexChanged");

            var sortChangedBehavior = new OnPlatform<Behavior>();
            sortChangedBehavior.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = iosSortBehavior });
            sortChangedBehavior.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = androidSortBehavior });
            sortPicker.Behaviors.Add(sortChangedBehavior);

            sortGrid.Children.Add(sortPicker);

            var sortFrame = new Frame
            {
                Style = GetResource<Style>("SortFrame"),
                Padding = new Thickness(2d, 5d)
            };
            Grid.SetColumn(sortFrame, 1);

            var sortDirectionLayout = new StackLayout
            {
                Style = GetResource<Style>("SortLayout")
            };
            var sortDirectionTap = new TapGestureRecognizer();
            sortDirectionTap.SetBinding(TapGestureRecognizer.CommandProperty, "IsDescendingCommand");
            sortDirectionLayout.GestureRecognizers.Add(sortDirectionTap);

            var arrowDownLabel = new Label
            {
                Text = GetResource<string>("FaArrowDown"),
                Style = GetResource<Style>("FaSortIconLabel")
            };
            arrowDownLabel.SetBinding(VisualElement.IsVisibleProperty, "IsDescending");
            sortDirectionLayout.Children.Add(arrowDownLabel);

            var arrowUpLabel = new Label
            {
                Text = GetResource<string>("FaArrowUp"),
                Style = GetResource<Style>("FaSortIconLabel")
            };
            arrowUpLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsDescending", converter: GetResource<IValueConverter>("Negate")));
            sortDirectionLayout.Children.Add(arrowUpLabel);

            var sortDirectionLabel = new Label();
            sortDirectionLabel.SetBinding(Label.TextProperty, "IsDescendingText");
            sortDirectionLabel.Style = GetResource<Style>("FaSortIconText");
            sortDirectionLayout.Children.Add(sortDirectionLabel);

            sortFrame.Content = sortDirectionLayout;
            sortGrid.Children.Add(sortFrame);
            filterContentLayout.Children.Add(sortGrid);

            filterContentLayout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });

            filterContentLayout.Children.Add(new Label
            {
                Text = "Filter By",
                Style = GetResource<Style>("MediumSizeLabel")
            });

            var dateRangeField = new FieldDefView();
            dateRangeField.SetValue(FieldDefView.ControlIdProperty, "qdDateSelection");
            dateRangeField.SetValue(FieldDefView.PageIdProperty, 999);
            dateRangeField.SetValue(FieldDefView.DefaultTextProperty, "Date Range");

            var dateRangeLayout = new StackLayout();

            var dateTimePicker = new QuickITrakDateTimePicker();
            dateTimePicker.SetBinding(QuickITrakDateTimePicker.StartDateTimeProperty,
                new Binding("CurrentFilters.StartDateTime", BindingMode.OneWayToSource));
            dateTimePicker.SetBinding(QuickITrakDateTimePicker.EndDateTimeProperty,
                new Binding("CurrentFilters.EndDateTime", BindingMode.OneWayToSource));
            dateTimePicker.Margin = GetResource<Thickness>("DefaultMargin");
            dateRangeLayout.Children.Add(dateTimePicker);

            dateRangeLayout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });

            dateRangeField.Field = dateRangeLayout;
            filterContentLayout.Children.Add(dateRangeField);

            filterContentLayout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });

            filterScrollView.Content = filterContentLayout;
            filterLayout.Children.Add(filterScrollView);

            var filterButtonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End
            };
            filterButtonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            filterButtonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            filterButtonGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var cancelButton = new Button
            {
                Text = "Cancel"
            };
            cancelButton.SetBinding(Button.CommandProperty, "CloseCommand");
            cancelButton.CommandParameter = "Cancel";
            filterButtonGrid.Children.Add(cancelButton);

            var applyButton = new Button();
            Grid.SetColumn(applyButton, 1);
            applyButton.Text = "Apply";
            applyButton.SetBinding(Button.CommandProperty, "CloseCommand");
            applyButton.CommandParameter = "Apply";
            applyButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            applyButton.Style = GetResource<Style>("PrimaryButton");
            filterButtonGrid.Children.Add(applyButton);

            filterLayout.Children.Add(filterButtonGrid);
            rootLayout.Children.Add(filterLayout);

            Content = rootLayout;
        }

        private T GetResource<T>(string key)
        {
            // Page resources take precedence; only keys missing there fall back to the application
            // dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // Value types such as Thickness or Color must be stored as exactly T, or this
                // unboxing cast throws.
                return (T)value;
            }

            return (T)Application.Current.Resources[key];
        }

        #endregion Private Methods
    }
}
