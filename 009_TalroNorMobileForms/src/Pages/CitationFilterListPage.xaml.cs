/*
 * Builds the citation list page and gives its list a card template created in code. The
 * constructor first runs InitializeComponent, then assigns _loadDataTemplate to CitationListView.
 * The template's factory builds a fresh ViewCell for each cell the list creates. Each cell is a
 * card with a thin gray stripe on the left and a column of labels bound to the list item.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
  [ExcludeFromCodeCoverage]
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CitationFilterListPage : BasePage
  {
    public CitationFilterListPage()
    {
      InitializeComponent();
      // CitationListView is named in XAML and exists only after InitializeComponent.
      // _loadDataTemplate is already set here, because field initializers run before the
      // constructor body.
      CitationListView.ItemTemplate = _loadDataTemplate;
    }

    #region Fields

    /// <summary>
    /// The item template of the citation cards shown in the list
    /// </summary>
    DataTemplate _loadDataTemplate = new DataTemplate(() =>
    {
        // This factory runs once per cell. It reads each named resource by indexer when that cell
        // is built, so those keys must be present in the application resources at that time. The
        // 3-wide BoxView is the left accent stripe.
        BoxView boxView = new BoxView() { BackgroundColor = (Color)Application.Current.Resources["MelberelLtGrayColor"], WidthRequest = 3 };

        // This row places the stripe first, with the info column added to it later.
        StackLayout stackColumns = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand };
        stackColumns.Children.Add(boxView);

        // A padding of 10 is applied top and bottom only, and the 3 spacing separates the stacked
        // labels.
        StackLayout stackLayoutInfo = new StackLayout() { Padding = new Thickness(0, 10), Spacing = 3, HorizontalOptions = LayoutOptions.FillAndExpand };

        FieldDefLabel citationNumber = new FieldDefLabel()
        {
            DefaultText = "Citation Number",
            ControlId = "tbCitationNumber",
            Style = (Style)Application.Current.Resources["CardBodyLabel"]
        };
        // These bindings resolve against the cell's BindingContext, the list item. Each one passes
        // the item's page and group ids to the label alongside its ControlId.
        citationNumber.SetBinding(FieldDefLabel.TextProperty, new Binding("CitationNumber"));
        citationNumber.SetBinding(FieldDefLabel.PageIdProperty, new Binding("CitationFieldDefPageId"));
        citationNumber.SetBinding(FieldDefLabel.GroupIdProperty, new Binding("FieldDefGroupId"));

        FieldDefLabel offlineUniqueNumber = new FieldDefLabel()
        {
            DefaultText = "Mobile Report #",
            ControlId = "tbOfflineMobileNumber",
            Style = (Style)Application.Current.Resources["CardBodyLabel"]
        };
        offlineUniqueNumber.SetBinding(FieldDefLabel.TextProperty, new Binding("OfflineMobileNumber"));
        // This line appears only when the item's HasOfflineMobileNumber is true.
        offlineUniqueNumber.SetBinding(FieldDefLabel.IsVisibleProperty, new Binding("HasOfflineMobileNumber"));
        offlineUniqueNumber.SetBinding(FieldDefLabel.PageIdProperty, new Binding("CitationFieldDefPageId"));
        offlineUniqueNumber.SetBinding(FieldDefLabel.GroupIdProperty, new Binding("FieldDefGroupId"));

        // NoWrap keeps the date on one line. Its GroupId comes from the item's GroupId, not
        // FieldDefGroupId as the other labels use.
        DateTimeGroupFormatLabel citationDateTime = new DateTimeGroupFormatLabel { LineBreakMode = LineBreakMode.NoWrap };
        citationDateTime.SetBinding(DateTimeGroupFormatLabel.DateProperty, new Binding("CitationDateTime"));
        citationDateTime.SetBinding(DateTimeGroupFormatLabel.GroupIdProperty, new Binding("GroupId"));
        // A dynamic resource lets the style follow a later replacement of CardBodyLabel. The Style
        // casts on other labels read it only once per cell.
        citationDateTime.SetDynamicResource(VisualElement.StyleProperty, "CardBodyLabel");

        StackLayout stackItemType = new StackLayout()
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 3,
            Children = {
                citationDateTime
            }
        };

        // This line is visible only while IsVisibleViolation is true.
        FieldDefLabel attViolation = new FieldDefLabel()
        {
            DefaultText = "Violation(s)",
            ControlId = "attViolation",
            Style = (Style)Application.Current.Resources["CardBodyLabel"]
        };
        attViolation.SetBinding(FieldDefLabel.TextProperty, new Binding("ViolationText"));
        attViolation.SetBinding(FieldDefLabel.IsVisibleProperty, new Binding("IsVisibleViolation"));
        attViolation.SetBinding(FieldDefLabel.PageIdProperty, new Binding("CitationFieldDefPageId"));
        attViolation.SetBinding(FieldDefLabel.GroupIdProperty, new Binding("FieldDefGroupId"));

        // This is a plain Label with no field-definition ids, and its visibility comes from
        // IsVisibleContacts.
        Label contacts = new Label { Margin = new Thickness(0, 5) };
        contacts.SetBinding(Label.TextProperty, new Binding("ContactTextAndHeader"));
        contacts.SetDynamicResource(VisualElement.StyleProperty, "CardBodyLabel");
        contacts.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleContacts"));

        FieldDefLabel tbPlateNumber = new FieldDefLabel()
        {
            DefaultText = "Plate(s)",
            ControlId = "tbPlate",
            Style = (Style)Application.Current.Resources["CardBodyLabel"]
        };
        tbPlateNumber.SetBinding(FieldDefLabel.TextProperty, new Binding("PlateNumberText"));
        tbPlateNumber.SetBinding(FieldDefLabel.IsVisibleProperty, new Binding("IsVisiblePlates"));
        // Plates take their page id from VehicleFieldDefPageId rather than the citation page id.
        tbPlateNumber.SetBinding(FieldDefLabel.PageIdProperty, new Binding("VehicleFieldDefPageId"));
        tbPlateNumber.SetBinding(FieldDefLabel.GroupIdProperty, new Binding("FieldDefGroupId"));

        // The order of these adds sets the top-to-bottom order on the card.
        stackLayoutInfo.Children.Add(citationNumber);
        stackLayoutInfo.Children.Add(offlineUniqueNumber);
        stackLayoutInfo.Children.Add(stackItemType);
        stackLayoutInfo.Children.Add(attViolation);
        stackLayoutInfo.Children.Add(contacts);
        stackLayoutInfo.Children.Add(tbPlateNumber);

        stackColumns.Children.Add(stackLayoutInfo);

        // The card wraps the whole row, and the ViewCell is what the list displays for one item.
        CardView cardView = new CardView() { CardContent = stackColumns };

        ViewCell cell = new ViewCell()
        {
            View = cardView
        };

        return cell;
    });
    #endregion
  }
}
