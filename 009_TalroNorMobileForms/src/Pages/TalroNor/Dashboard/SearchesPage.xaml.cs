/*
 * Builds the searches dashboard in code: page styles, then six tappable rows whose heights,
 * visibility, commands and labels bind to the binding context.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard
{
    [ExcludeFromCodeCoverage]
    public partial class SearchesPage : BasePage
    {
        public SearchesPage()
        {
            // Builds the page in code (below); must precede any element access.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();

            var moduleRowHeight = new OnIdiom<string> { Phone = "85,0,0", Tablet = "150,0,0" };
            resources.Add("ModuleRowHeight", moduleRowHeight);
            resources.Add("SearchRowHeight", new OnIdiom<GridLength> { Phone = new GridLength(85), Tablet = new GridLength(150) });

            var dashboardLabel = new Style(typeof(Label));
            dashboardLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
            dashboardLabel.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            dashboardLabel.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            dashboardLabel.Setters.Add(new Setter
            {
                Property = View.MarginProperty,
                Value = new OnIdiom<Thickness> { Phone = new Thickness(5, 0, 0, 0), Tablet = new Thickness(25, 0, 0, 0) }
            });
            dashboardLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = new OnIdiom<double> { Phone = 18d, Tablet = 30d } });
            resources.Add("DashboardLabel", dashboardLabel);

            var boxViewStyle = new Style(typeof(BoxView));
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 10d });
            resources.Add(boxViewStyle);

            var stackButton = new Style(typeof(StackLayout));
            stackButton.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetAppResource("MenuItemsBackgroundColor") });
            stackButton.Setters.Add(new Setter { Property = StackLayout.SpacingProperty, Value = 15d });
            resources.Add("StackButton", stackButton);

            var logoImage = new Style(typeof(Image));
            logoImage.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            logoImage.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 0, 0) });
            logoImage.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = new OnIdiom<double> { Phone = 80d, Tablet = 150d } });
            resources.Add("LogoImage", logoImage);

            var menuImage = new Style(typeof(Image));
            menuImage.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            menuImage.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = new OnIdiom<double> { Phone = 35d, Tablet = 110d } });
            menuImage.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = new OnIdiom<double> { Phone = 35d, Tablet = 110d } });
            resources.Add("MenuImage", menuImage);

            var indicatorScale = new OnPlatform<double>();
            indicatorScale.Platforms.Add(new On { Platform = new[] { Device.Android }, Value = 1d });
            indicatorScale.Platforms.Add(new On { Platform = new[] { Device.iOS }, Value = 1.3 });

            var indicatorStyle = new Style(typeof(ActivityIndicator));
            indicatorStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            indicatorStyle.Setters.Add(new Setter { Property = VisualElement.ScaleProperty, Value = indicatorScale });
            indicatorStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = new OnIdiom<double> { Phone = 35d, Tablet = 110d } });
            indicatorStyle.Setters.Add(new Setter { Property = ActivityIndicator.ColorProperty, Value = Color.White });
            indicatorStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = new OnIdiom<double> { Phone = 35d, Tablet = 110d } });
            resources.Add(indicatorStyle);

            Resources = resources;
            Title = "Searches";

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 10),
                RowSpacing = 3,
                ColumnSpacing = 3
            };

            var booleanToGridLength = (IValueConverter)GetAppResource("BooleanToGridLength");
            foreach (var path in new[] { "HasCaseReport", "HasCitation", "HasDailyEvent", "HasCaseReportOrCitation", "HasCaseReportOrCitation", "HasProperty" })
            {
                var row = new RowDefinition();
                row.SetBinding(RowDefinition.HeightProperty, new Binding(path, converter: booleanToGridLength, converterParameter: moduleRowHeight));
                grid.RowDefinitions.Add(row);
            }
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var negate = (IValueConverter)GetAppResource("Negate");

            void AddSearchButton(int row, string visibleWhen, string command, string colorKey, string image, string moduleName)
            {
                var button = new StackLayout { Style = stackButton, Orientation = StackOrientation.Horizontal };
                Grid.SetRow(button, row);
                if (visibleWhen != null)
                {
                    button.SetBinding(VisualElement.IsVisibleProperty, visibleWhen);
                }

                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.SetBinding(TapGestureRecognizer.CommandProperty, command);
                button.GestureRecognizers.Add(tap);

                button.Children.Add(new BoxView { BackgroundColor = (Color)GetAppResource(colorKey) });

                var icon = new Image { Source = image, Style = menuImage };
                icon.SetBinding(VisualElement.IsVisibleProperty, "IsCacheLoaded");
                button.Children.Add(icon);

                var loading = new ActivityIndicator { IsRunning = true };
                loading.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCacheLoaded", converter: negate));
                button.Children.Add(loading);

                var label = new Label { Style = dashboardLabel };
                label.SetBinding(Label.TextProperty, moduleName);
                button.Children.Add(label);

                grid.Children.Add(button);
            }

            AddSearchButton(0, null, "OpenCaseReportSearchCommand", "MelberelBrownColor", "menu_case_report.png", "CaseReportModuleName");
            AddSearchButton(1, null, "OpenCitationSearchCommand", "MelberelOxideColor", "menu_citation.png", "CitationModuleName");
            AddSearchButton(2, null, "OpenDailyEventSearchCommand", "MelberelOrangeColor", "menu_daily_event.png", "DailyEventModuleName");
            AddSearchButton(3, "HasCaseReportOrCitation", "OpenContactSearchCommand", "MelberelYellowColor", "menu_contact.png", "ContactModuleName");
            AddSearchButton(4, "HasCaseReportOrCitation", "OpenVehicleSearchCommand", "MelberelGrayColor", "menu_vehicle.png", "VehicleModuleName");
            AddSearchButton(5, "HasProperty", "OpenPropertySearchCommand", "MelberelBrownColor", "Property.png", "PropertyModuleName");

            Content = new ScrollView { Content = grid };
        }

        private static object GetAppResource(string key)
        {
            object value = null;
            // Returns null when there is no current application or the key is absent.
            Application.Current?.Resources?.TryGetValue(key, out value);
            return value;
        }
    }
}
