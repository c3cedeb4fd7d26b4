/*
 * Extends the list with infinite scrolling and an optional Delete action. The constructor turns on
 * pull-to-refresh and hooks ItemAppearing. When the appearing item equals the last item of
 * ItemsSource, InfiniteScrolledCommand runs, unless IsLoading or IsInfiniteScrolling is set.
 * SetupContent gives each cell a Delete action whose parameter is that cell's item, and
 * SwipeCommand receives that item.
 */
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    /// <summary>
    /// A pull-to-refresh list that asks for more rows when its last row appears
    /// (InfiniteScrolledCommand, unless a load is running); with swipe-to-delete on, a row's
    /// "Delete" action runs SwipeCommand with the row's item.
    /// </summary>
    public class RefreshableListView : ListView
    {
        /// <summary>
        /// Gates infinite scrolling: while it is true, reaching the last row requests nothing. This
        /// class only reads it.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty =
            BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(RefreshableListView), false);

        public static readonly BindableProperty IsInfiniteScrollingProperty =
            BindableProperty.Create(nameof(IsInfiniteScrolling), typeof(bool), typeof(RefreshableListView), false);

        public static readonly BindableProperty InfiniteScrolledCommandProperty =
            BindableProperty.Create(nameof(InfiniteScrolledCommand), typeof(ICommand), typeof(RefreshableListView), null);

        public static readonly BindableProperty EnableSwipeToDeleteProperty =
            BindableProperty.Create(nameof(EnableSwipeToDelete), typeof(bool), typeof(RefreshableListView), false);

        public static readonly BindableProperty SwipeCommandProperty =
            BindableProperty.Create(nameof(SwipeCommand), typeof(ICommand), typeof(RefreshableListView), null);

        /// <summary>
        /// With RecycleElement a cell is reused for other items, so the Delete item's parameter
        /// follows the cell's BindingContext through a binding rather than holding a fixed value.
        /// </summary>
        public RefreshableListView() : base(ListViewCachingStrategy.RecycleElement)
        {
            IsPullToRefreshEnabled = true;
            ItemAppearing += OnItemAppearing;
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        public bool IsInfiniteScrolling
        {
            get => (bool)GetValue(IsInfiniteScrollingProperty);
            set => SetValue(IsInfiniteScrollingProperty, value);
        }

        public ICommand InfiniteScrolledCommand
        {
            get => (ICommand)GetValue(InfiniteScrolledCommandProperty);
            set => SetValue(InfiniteScrolledCommandProperty, value);
        }

        public bool EnableSwipeToDelete
        {
            get => (bool)GetValue(EnableSwipeToDeleteProperty);
            set => SetValue(EnableSwipeToDeleteProperty, value);
        }

        public ICommand SwipeCommand
        {
            get => (ICommand)GetValue(SwipeCommandProperty);
            set => SetValue(SwipeCommandProperty, value);
        }

        protected override void SetupContent(Cell content, int index)
        {
            base.SetupContent(content, index);

            // The Count check stops a cell that is set up more than once from getting a second
            // Delete action. It also skips cells whose template already defines context actions.
            if (EnableSwipeToDelete && content.ContextActions.Count == 0)
            {
                var delete = new MenuItem { Text = "Delete", IsDestructive = true };
                // Binding to "." makes CommandParameter the cell's current item.
                delete.SetBinding(MenuItem.CommandParameterProperty, ".");
                delete.Clicked += (sender, e) =>
                {
                    var item = ((MenuItem)sender).CommandParameter;
                    // When the command is null or CanExecute is false, the click does nothing.
                    if (SwipeCommand?.CanExecute(item) == true)
                    {
                        SwipeCommand.Execute(item);
                    }
                };
                content.ContextActions.Add(delete);
            }
        }

        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (IsLoading || IsInfiniteScrolling || InfiniteScrolledCommand == null)
            {
                return;
            }

            // A source that is not an IList, such as a plain IEnumerable, is copied to a list each
            // time a row passes the guard above.
            var items = ItemsSource as IList ?? ItemsSource?.Cast<object>().ToList();
            // With 20 items, only the 20th item's appearance triggers the request, and only when
            // CanExecute(null) is true.
            if (items != null && items.Count > 0 && Equals(e.Item, items[items.Count - 1]) && InfiniteScrolledCommand.CanExecute(null))
            {
                InfiniteScrolledCommand.Execute(null);
            }
        }
    }
}
