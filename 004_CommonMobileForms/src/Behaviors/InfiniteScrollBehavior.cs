/*
 * Runs LoadMoreCommand when the list's last item is about to be shown. Each ItemAppearing event is
 * compared with the final entry of the current ItemsSource.
 */
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Behaviors
{
    /// <summary>
    /// Asks for the next page of a list when its last item comes into view.
    /// </summary>
    public class InfiniteScrollBehavior : BehaviorBase<ListView>
    {
        public static readonly BindableProperty LoadMoreCommandProperty =
            BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(InfiniteScrollBehavior), null);

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemAppearing -= OnItemAppearing;
            base.OnDetachingFrom(bindable);
        }

        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // An ItemsSource that is not an IList is copied into a new list on every appearing
            // item, so its count and last entry can be read.
            var items = AssociatedObject?.ItemsSource as IList ?? AssociatedObject?.ItemsSource?.Cast<object>().ToList();
            // Example: with 20 items, only the item at index 19 passes. Equals is used, so an
            // equal item elsewhere in the list also passes.
            if (items == null || items.Count == 0 || !Equals(e.Item, items[items.Count - 1]))
            {
                return;
            }

            // The command gets null as its parameter, both for the check and the run.
            if (LoadMoreCommand?.CanExecute(null) == true)
            {
                LoadMoreCommand.Execute(null);
            }
        }
    }
}
