/*
 * Shows a list of choices as a modal page with a search field and Cancel and optional Clear
 * buttons. Typing filters the list. A tap or Clear raises the selection event, Cancel or back
 * raises the cancel event, and either one then pops the page and raises the closed event.
 * OpenAndWaitSelection turns this event sequence into a task. _isClosing blocks a second choice
 * while the pop is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    /// <summary>
    /// A pick list opened over the current page.
    /// </summary>
    public interface IAutoCompleteListPage
    {
        string Title { get; set; }

        DataTemplate ItemTemplate { get; set; }

        event EventHandler<AutoCompleteObject> SelectItemInListEvent;

        event EventHandler AutoCompleteViewClosed;

        event EventHandler SelectCancelledEvent;

        void Open();

        /// <summary>
        /// Opens the list and completes with the item picked, or null when it was cancelled.
        /// </summary>
        Task<AutoCompleteObject> OpenAndWaitSelection();
    }

    /// <summary>
    /// A modal page listing the choices under a search field: typing narrows the list, a tap picks
    /// an item and closes the page. When the choice may be cleared, a "Clear" button picks
    /// AutoCompleteObject.Default.
    /// </summary>
    public class AutoCompleteListPage : ContentPage, IAutoCompleteListPage
    {
        private readonly List<AutoCompleteObject> _items;
        private readonly SearchBar _searchBar;
        private readonly ListView _listView;
        private bool _isClosing;

        public AutoCompleteListPage(IEnumerable<AutoCompleteObject> items, bool allowToBeCleared = true)
        {
            // A null list gives an empty page. The items are copied, so later changes to the
            // caller's collection are not shown.
            _items = items?.ToList() ?? new List<AutoCompleteObject>();

            _searchBar = new SearchBar { Placeholder = "Search" };
            _searchBar.TextChanged += (sender, e) => Filter(e.NewTextValue);

            _listView = new ListView
            {
                ItemsSource = _items,
                ItemTemplate = new DataTemplate(typeof(AutoCompleteObjectViewCell)),
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // A tapped row that is not an AutoCompleteObject becomes null, which SelectItem
            // ignores.
            _listView.ItemTapped += (sender, e) => SelectItem(e.Item as AutoCompleteObject);

            var buttons = new StackLayout { Orientation = StackOrientation.Horizontal };
            var cancelButton = new Button { Text = "Cancel", HorizontalOptions = LayoutOptions.FillAndExpand };
            cancelButton.Clicked += (sender, e) => Cancel();
            buttons.Children.Add(cancelButton);

            if (allowToBeCleared)
            {
                var clearButton = new Button { Text = "Clear", HorizontalOptions = LayoutOptions.FillAndExpand };
                clearButton.Clicked += (sender, e) => SelectItem(AutoCompleteObject.Default);
                buttons.Children.Add(clearButton);
            }

            Content = new StackLayout { Children = { _searchBar, _listView, buttons } };
        }

        public event EventHandler<AutoCompleteObject> SelectItemInListEvent;

        public event EventHandler AutoCompleteViewClosed;

        public event EventHandler SelectCancelledEvent;

        public DataTemplate ItemTemplate
        {
            get => _listView.ItemTemplate;
            set => _listView.ItemTemplate = value;
        }

        /// <summary>
        /// The items the list shows now (all of them, or those matching the search text).
        /// </summary>
        public IEnumerable<AutoCompleteObject> VisibleItems => (IEnumerable<AutoCompleteObject>)_listView.ItemsSource;

        public void Open()
        {
            _isClosing = false;
            // Clearing the search text runs Filter through TextChanged, so a reopened page shows
            // every item again. The push is not awaited.
            _searchBar.Text = string.Empty;
            DI.Get<IRootNavigation>().PushModalPageAsync(this);
        }

        public Task<AutoCompleteObject> OpenAndWaitSelection()
        {
            var selection = new TaskCompletionSource<AutoCompleteObject>();
            // SelectItem raises the selection before Close raises the closed event. TrySetResult
            // lets that later null leave the picked item in place.
            EventHandler<AutoCompleteObject> selected = (sender, item) => selection.TrySetResult(item);
            EventHandler closed = null;
            // closed is declared first as null so the lambda can unsubscribe itself. It removes
            // both handlers, so one call handles one opening.
            closed = (sender, e) =>
            {
                SelectItemInListEvent -= selected;
                AutoCompleteViewClosed -= closed;
                selection.TrySetResult(null);
            };

            SelectItemInListEvent += selected;
            AutoCompleteViewClosed += closed;
            Open();
            return selection.Task;
        }

        /// <summary>
        /// Keeps the items whose text contains the search text, ignoring case.
        /// </summary>
        public void Filter(string text)
        {
            // The search text is trimmed and matched anywhere in the item text. Example: "  ab "
            // matches "Cab". An item with null text gives a null comparison, which is not >= 0, so
            // it is dropped.
            _listView.ItemsSource = string.IsNullOrWhiteSpace(text)
                ? _items
                : _items.Where(x => x.AutoCompleteObjectText?.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public void SelectItem(AutoCompleteObject item)
        {
            // Once Close has begun, further taps or Clear presses are ignored until the page is
            // opened again.
            if (item == null || _isClosing)
            {
                return;
            }

            SelectItemInListEvent?.Invoke(this, item);
            Close();
        }

        public void Cancel()
        {
            if (_isClosing)
            {
                return;
            }

            // OpenAndWaitSelection registers no cancel handler, so a cancel completes its task
            // with null through the closed event.
            SelectCancelledEvent?.Invoke(this, EventArgs.Empty);
            Close();
        }

        protected override bool OnBackButtonPressed()
        {
            Cancel();
            // Returning true stops the default back navigation, so the page leaves through Close
            // and the events still fire.
            return true;
        }

        private async void Close()
        {
            // The flag is set before the pop is awaited, so input during the pop animation is
            // ignored. Closed is raised only after the pop completes.
            _isClosing = true;
            await DI.Get<IRootNavigation>().PopModalPageAsync();
            AutoCompleteViewClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
