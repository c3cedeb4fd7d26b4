namespace TalroNor.Mobile.Forms.Pages
{
    using global::TalroNor.Mobile.Forms.Controls;
    using Xamarin.Forms;

    public partial class CaseReportFilterListPage : BasePage
    {
        /// <summary>
        /// Builds a new cell per call, so each tree row gets its own label instance.
        /// </summary>
        private object LoadTreeNodeTemplate()
        {
            var label = new Label
            {
                Style = (Style)FindTemplateResource("TreeNodeLabel")
            };
            // A missing "Trim" resource yields a null converter, so the name binds untrimmed.
            label.SetBinding(Label.TextProperty, new Binding("Name", converter: (IValueConverter)FindTemplateResource("Trim")));

            var cell = new TreeNodeViewCell();
            cell.SetValue(TreeNodeViewCell.ContentProperty, label);
            return cell;
        }

        /// <summary>
        /// Looks up the key in the page's own resources first, so a page entry overrides an
        /// application-wide one with the same key; returns null when neither dictionary has it.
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
