/*
 * Builds item templates for a Xamarin.Forms page's two tree views, so that each node shows a
 * styled label bound to a trimmed "Name" inside a TreeNodeViewCell. Both templates find their
 * style and converter through FindStaticResource, which looks in the page's resources before the
 * application's.
 */
using Common.Mobile.Core.Services;
using Prirotix.Mobile.Forms;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class CaseReportDetailPage : BasePage
    {
        public CaseReportDetailPage()
        {
            InitializeComponent();
            // InitializeComponent must run first, because it creates these named tree views and
            // loads the page Resources the templates read.
            LocationTreeView.ItemTemplate = CreateFirstTreeNodeTemplate();
            SecondaryLocationTreeView.ItemTemplate = CreateSecondTreeNodeTemplate();
        }

        private DataTemplate CreateFirstTreeNodeTemplate()
        {
            // The factory runs once for each rendered node, so every node gets its own label and
            // cell.
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.Style = (Style)FindStaticResource("TreeNodeLabel");
                label.SetBinding(Label.TextProperty, new Binding("Name", converter: (IValueConverter)FindStaticResource("Trim")));

                var cell = new TreeNodeViewCell();
                cell.SetValue(TreeNodeViewCell.ContentProperty, label);
                return cell;
            });
        }

        private DataTemplate CreateSecondTreeNodeTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.Style = (Style)FindStaticResource("TreeNodeLabel");
                label.SetBinding(Label.TextProperty, new Binding("Name", converter: (IValueConverter)FindStaticResource("Trim")));

                var cell = new TreeNodeViewCell();
                cell.SetValue(TreeNodeViewCell.ContentProperty, label);
                return cell;
            });
        }

        private object FindStaticResource(string key)
        {
            object value;
            // Page resources are checked first, so a page key overrides an application key with
            // the same name.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // When the key is found nowhere, the result is null, and the casts in the templates
            // pass that null on.
            return null;
        }
    }
}
