/*
 * A list view that forwards each item selection to a bindable command. The constructor picks
 * RetainElement caching, loads the XAML and subscribes the selection handler, which passes the
 * selected item to CardSelectedCommand.
 */
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile), ExcludeFromCodeCoverage]
    public partial class GuardTourListView
    {
        /// <summary>
        /// Gets or sets the CardSelectedCommand property value.
        /// </summary>
        public ICommand CardSelectedCommand
        {
            // Reads and writes go through the bindable property, so a XAML binding and this
            // accessor share one stored value.
            get => (ICommand) GetValue(GuardTourListView.CardSelectedCommandProperty);
            set => SetValue(GuardTourListView.CardSelectedCommandProperty, value);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GuardTourListView"/> class.
        /// </summary>
        public GuardTourListView() : base(ListViewCachingStrategy.RetainElement)
        {
            this.InitializeComponent();
            ItemSelected += HandleItemSelected;
        }
        
        private void HandleItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // With no command bound, a selection does nothing. SelectedItem, including null when a
            // selection is cleared, goes to CanExecute and Execute unchanged.
            if (CardSelectedCommand != null && CardSelectedCommand.CanExecute(e.SelectedItem))
            {
                CardSelectedCommand.Execute(e.SelectedItem);
            }
        }
        
        /// <summary>
        /// Bindable property for <see cref="CardSelectedCommand"/>.
        /// </summary>
        public static readonly BindableProperty CardSelectedCommandProperty = BindableProperty.Create(
            "CardSelectedCommand", typeof (ICommand), typeof (GuardTourListView), default(ICommand), BindingMode.OneWay, 
            null, null, null, null, null);
    }
}
