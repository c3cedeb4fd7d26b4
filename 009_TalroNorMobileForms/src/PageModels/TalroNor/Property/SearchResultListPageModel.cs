using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Property
{
    /// <summary>
    /// The items a search found, shown modally: tapping one hands it to the item callback, its
    /// Add button to the add callback. Close goes back without choosing.
    /// </summary>
    public class SearchResultListPageModel<T> : TalroNorBasePageModel
    {
        private readonly Func<T, Task> _onItemClicked;
        private readonly Func<T, Task> _onAddClicked;

        public ObservableRangeCollection<T> SearchResults { get; } = new ObservableRangeCollection<T>();

        /// <summary>
        /// The field-definition page the items' captions come from.
        /// </summary>
        public int PageId { get; set; }

        public ICommand ItemClickedCommand { get; }
        public ICommand AddCommand { get; }

        public SearchResultListPageModel(IEnumerable<T> searchResults, Func<T, Task> onItemClicked, Func<T, Task> onAddClicked)
        {
            _onItemClicked = onItemClicked;
            _onAddClicked = onAddClicked;

            SearchResults.AddRange(searchResults);

            ItemClickedCommand = GetTapCommandAsync<T>(item => _onItemClicked(item));
            AddCommand = GetTapCommandAsync<T>(item => _onAddClicked(item));
            CloseCommand = GetTapCommandAsync(() => RootNavigation.PopModalPageAsync());
        }
    }
}
