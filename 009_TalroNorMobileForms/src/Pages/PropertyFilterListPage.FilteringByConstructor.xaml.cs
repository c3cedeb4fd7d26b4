/*
 * Sets up the property filter list page by giving it a new view model and turning each supplied
 * filter helper into a filter entry that holds its selection, description text, enum-typed choices
 * and visibility.
 */
using TalroNor.Mobile.Forms.Pages.TalroNor.Property;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages {
    /// <summary>
    /// List page for filtering property  
    /// </summary>
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertyFilterListPage : BasePage {

        /// <summary>
        /// The cast is repeated on every access, so it works only after initPage sets the binding
        /// context; any other binding context type throws InvalidCastException.
        /// </summary>
        private PropertyFilterPageViewModel _viewModel => (PropertyFilterPageViewModel)this.BindingContext;
        /// <summary>
        /// Constructor.
        /// </summary>
        public PropertyFilterListPage(IEnumerable<PropertyDTOHelper> propertyFilteringByList) {
            initPage(propertyFilteringByList);
        }

        private void initPage(IEnumerable<PropertyDTOHelper> propertyFilteringByList) {
            InitializeComponent();

            this.BindingContext = new PropertyFilterPageViewModel();

            // ToList runs the projection once, so later reads use the same filter entries.
            var coll = propertyFilteringByList.Select(x => new PropertyFilteringByCollectionViewModel {
                SelectedItem = x.SelectedFilteredBy,
                SelectedItemText = x.DescriptionText,
                ItemsSource = x.ItemsSource.CastEnums<PropertyEnum.PropertyProfileByDTOEnum>().ToList(),
                IsVisible = x.IsVisible
            }).ToList();

            _viewModel.PropertyByFilter = new PropertyFilteringBy { PropertyByFilteringBy = coll };
        }
    }
}
