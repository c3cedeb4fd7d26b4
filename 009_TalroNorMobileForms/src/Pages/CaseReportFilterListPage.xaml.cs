/*
 * Code-behind for a Xamarin.Forms page that shows case report cards in a list and locations in a
 * tree, with both item templates built in code. The constructor loads the XAML and then hands each
 * view a factory method that builds one fresh cell per item and binds it to that item's
 * properties. Styles and converters are looked up in the page's resources first, then in the
 * application's. The two lookup helpers differ when a key is missing: the card helper throws,
 * while the tree helper returns null.
 */
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseReportFilterListPage : BasePage
    {
        public CaseReportFilterListPage()
        {
            // This must run before the templates are assigned, because it creates
            // CaseReportListView and LocationTreeView.
            InitializeComponent();
            // The list's card and the location tree's row are built in code.
            CaseReportListView.ItemTemplate = new DataTemplate(CreateCaseReportCell);
            LocationTreeView.ItemTemplate = new DataTemplate(LoadTreeNodeTemplate);
        }

        /// <summary>
        /// The card has a thin gray bar on the left and a column of case number, optional offline
        /// number, date and officer. Each FieldDefLabel gets a fixed control id and default text,
        /// while its page and group ids are bound per item.
        /// </summary>
        private ViewCell CreateCaseReportCell()
        {
            var accentBar = new BoxView
            {
                WidthRequest = 3d,
                BackgroundColor = (Color)FindResource("MelberelLtGrayColor")
            };

            var caseNumberLabel = new FieldDefLabel();
            caseNumberLabel.SetBinding(FieldDefLabel.TextProperty, "ReportNumber");
            caseNumberLabel.SetValue(FieldDefLabel.ControlIdProperty, "tbCaseNumber");
            caseNumberLabel.SetBinding(FieldDefLabel.PageIdProperty, "FieldDefPageId");
            caseNumberLabel.SetBinding(FieldDefLabel.GroupIdProperty, "FieldDefGroupId");
            caseNumberLabel.SetValue(FieldDefLabel.DefaultTextProperty, "Case Number");
            caseNumberLabel.Style = (Style)FindResource("CardBodyLabel");

            var offlineNumberLabel = new FieldDefLabel();
            // The offline number row appears only when the item's HasOfflineMobileNumber is true.
            offlineNumberLabel.SetBinding(VisualElement.IsVisibleProperty, "HasOfflineMobileNumber");
            offlineNumberLabel.SetBinding(FieldDefLabel.TextProperty, "OfflineMobileNumber");
            offlineNumberLabel.SetValue(FieldDefLabel.ControlIdProperty, "tbOfflineMobileNumber");
            offlineNumberLabel.SetBinding(FieldDefLabel.PageIdProperty, "FieldDefPageId");
            offlineNumberLabel.SetBinding(FieldDefLabel.GroupIdProperty, "FieldDefGroupId");
            offlineNumberLabel.SetValue(FieldDefLabel.DefaultTextProperty, "Mobile Report #");
            offlineNumberLabel.Style = (Style)FindResource("CardBodyLabel");

            var reportDateLabel = new DateTimeGroupFormatLabel { LineBreakMode = LineBreakMode.NoWrap };
            reportDateLabel.SetBinding(DateTimeGroupFormatLabel.DateProperty, "ReportDateTime");
            reportDateLabel.SetBinding(DateTimeGroupFormatLabel.GroupIdProperty, "FieldDefGroupId");
            // A dynamic resource follows later changes to the "CardBodyLabel" entry, whereas the
            // other labels copy the style once when the cell is built.
            reportDateLabel.SetDynamicResource(VisualElement.StyleProperty, "CardBodyLabel");

            var dateLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 3d
            };
            dateLayout.Children.Add(reportDateLabel);

            var officerLabel = new FieldDefLabel();
            officerLabel.SetBinding(FieldDefLabel.TextProperty, "OfficerName");
            // Unlike the other labels, the officer's control id comes from the item rather than a
            // constant.
            officerLabel.SetBinding(FieldDefLabel.ControlIdProperty, "OfficerNameControlId");
            officerLabel.SetBinding(FieldDefLabel.PageIdProperty, "FieldDefPageId");
            officerLabel.SetBinding(FieldDefLabel.GroupIdProperty, "FieldDefGroupId");
            officerLabel.SetValue(FieldDefLabel.DefaultTextProperty, "Officer");
            officerLabel.Style = (Style)FindResource("CardBodyLabel");

            var detailsLayout = new StackLayout
            {
                Padding = new Thickness(0d, 10d),
                Spacing = 3d,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            detailsLayout.Children.Add(caseNumberLabel);
            detailsLayout.Children.Add(offlineNumberLabel);
            detailsLayout.Children.Add(dateLayout);
            detailsLayout.Children.Add(officerLabel);

            var rowLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            rowLayout.Children.Add(accentBar);
            rowLayout.Children.Add(detailsLayout);

            var card = new CardView { CardContent = rowLayout };

            return new ViewCell { View = card };
        }

        /// <summary>
        /// Checks the page dictionary first and then indexes Application.Current.Resources
        /// directly, so a key found in neither dictionary throws KeyNotFoundException.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private object LoadTreeNodeTemplate()
        {
            var label = new Label
            {
                Style = (Style)FindTemplateResource("TreeNodeLabel")
            };
            // The tree shows each node's Name through the "Trim" converter. If that key is
            // missing, the converter is null and the raw Name is shown.
            label.SetBinding(Label.TextProperty, new Binding("Name", converter: (IValueConverter)FindTemplateResource("Trim")));

            // The label becomes the tree cell's content through its bindable property instead of
            // being used as the cell itself.
            var cell = new TreeNodeViewCell();
            cell.SetValue(TreeNodeViewCell.ContentProperty, label);
            return cell;
        }

        /// <summary>
        /// This is a null-tolerant version of FindResource: it skips a missing Application.Current
        /// and returns null instead of throwing.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
