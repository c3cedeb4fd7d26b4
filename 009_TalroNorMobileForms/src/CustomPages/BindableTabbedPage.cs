using System.Collections.Generic;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.CustomPages
{
    /// <summary>
    /// A tabbed page whose tabs and toolbar items come from its page model through bindings.
    /// </summary>
    public class BindableTabbedPage : TabbedPage
    {
        public static readonly BindableProperty TabsProperty =
            BindableProperty.Create(nameof(Tabs), typeof(IList<Page>), typeof(BindableTabbedPage), null, propertyChanged: HandleTabsChanged);

        public static readonly BindableProperty ToolbarItemsProperty =
            BindableProperty.Create(nameof(ToolbarItems), typeof(IList<ToolbarItem>), typeof(BindableTabbedPage), null, propertyChanged: HandleToolbarItemsChanged);

        /// <summary>
        /// The pages shown as tabs, in order; a new list replaces every tab.
        /// </summary>
        public IList<Page> Tabs
        {
            get => (IList<Page>)GetValue(TabsProperty);
            set => SetValue(TabsProperty, value);
        }

        private static void HandleTabsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var page = (BindableTabbedPage)bindable;
            var selected = page.SelectedItem;

            page.Children.Clear();
            if (newValue is IList<Page> tabs)
            {
                foreach (var tab in tabs)
                {
                    page.Children.Add(tab);
                }
            }

            // A tab kept from the previous list stays selected.
            if (selected is Page selectedPage && page.Children.Contains(selectedPage))
            {
                page.CurrentPage = selectedPage;
            }
        }

        private static void HandleToolbarItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var page = (BindableTabbedPage)bindable;

            page.ToolbarItems.Clear();
            if (newValue is IList<ToolbarItem> items)
            {
                foreach (var item in items)
                {
                    page.ToolbarItems.Add(item);
                }
            }
        }
    }
}
