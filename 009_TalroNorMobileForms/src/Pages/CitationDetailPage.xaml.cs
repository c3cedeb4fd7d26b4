/*
 * Builds the citation detail page and gives its location tree view an item template made in code:
 * each node becomes a tree node cell holding a styled label bound to the item's Name through the
 * converter keyed Trim. Style and converter are looked up by key in the page's resources first,
 * then in the application's.
 */
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	[ExcludeFromCodeCoverage]
	public partial class CitationDetailPage : BasePage
	{
		public CitationDetailPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates LocationTreeView and loads the page
			// resources the template looks up.
			LocationTreeView.ItemTemplate = CreateTreeNodeTemplate();
		}

        private DataTemplate CreateTreeNodeTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    Style = (Style)FindStaticResource("TreeNodeLabel")
                };
                label.SetBinding(Label.TextProperty, new Binding("Name", converter: (IValueConverter)FindStaticResource("Trim")));

                var cell = new Controls.TreeNodeViewCell();
                cell.SetValue(Controls.TreeNodeViewCell.ContentProperty, label);
                return cell;
            });
        }

        /// <summary>
        /// Returns null when neither dictionary has the key, so the casts above give a null style
        /// or converter instead of throwing.
        /// </summary>
        private object FindStaticResource(string key)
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
