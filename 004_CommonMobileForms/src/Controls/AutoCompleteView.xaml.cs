/*
 * An editor-derived field that acts as a trigger: when it gains focus it drops focus again and
 * opens a separate list page, built from the bound items and the clear flag. The list page's
 * selection and cancellation events are forwarded to bindable commands. A flag stops a second page
 * from opening while one is open, and the page's closed event resets it. Before a new page
 * replaces the previous one, the handlers on the previous page are detached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Windows.Input;
using Xamarin.Forms.Xaml;
namespace Common.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class AutoCompleteView : ExpandableEditor
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<AutoCompleteObject>), typeof(AutoCompleteView), new List<AutoCompleteObject>());

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(AutoCompleteView), "Search");

        public static readonly BindableProperty ItemSelectedCommandProperty =
            BindableProperty.Create(nameof(ItemSelectedCommand), typeof(ICommand), typeof(AutoCompleteView), null);

        public static readonly BindableProperty AllowToBeClearedProperty =
            BindableProperty.Create(nameof(AllowToBeCleared), typeof(bool), typeof(AutoCompleteView), false);

        public static readonly BindableProperty SelectCancelledCommandProperty =
            BindableProperty.Create(nameof(SelectCancelledCommand), typeof(ICommand), typeof(AutoCompleteView), null);


        public bool AllowToBeCleared
        {
            get { return (bool)GetValue(AllowToBeClearedProperty); }
            set { SetValue(AllowToBeClearedProperty, value); }
        }

        public IEnumerable<AutoCompleteObject> ItemsSource
        {
            get
            {
                return (IEnumerable<AutoCompleteObject>)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public ICommand ItemSelectedCommand
        {
            get
            {
                return (ICommand)GetValue(ItemSelectedCommandProperty);
            }
            set
            {
                SetValue(ItemSelectedCommandProperty, value);
            }
        }

        public ICommand SelectCancelledCommand
        {
            get
            {
                return (ICommand)GetValue(SelectCancelledCommandProperty);
            }
            set
            {
                SetValue(SelectCancelledCommandProperty, value);
            }
        }

        public AutoCompleteView()
        {
            InitializeComponent();

            // The starting text comes from the shared default object, not from ItemsSource.
            Text = AutoCompleteObject.Default.AutoCompleteObjectText;
            
            Focused += HandleFocused;
        }

        /// <summary>
        /// Unfocus is queued on the main thread instead of being called directly, so it runs after
        /// this focus event has finished being handled.
        /// </summary>
        private void HandleFocused(object sender, FocusEventArgs e)
        {
            if (e.IsFocused)
            {
                Device.BeginInvokeOnMainThread(() => {
                                                            ((VisualElement)sender).Unfocus();
                                               });
            }
            // The flag is cleared only by the page's closed event, so if a page never raises it,
            // later focus events open nothing.
            if (_isAutoCompleteOpen)
            {
                return;
            }

            _isAutoCompleteOpen = true;
            // Without detaching, the previous page would still hold these handlers, and an event
            // from it could run the commands again.
            if (_autoCompleteListPage != null)
            {
                _autoCompleteListPage.SelectItemInListEvent -= HandleItemSelected;
                _autoCompleteListPage.AutoCompleteViewClosed -= HandleAutoCompleteViewClosed;
                _autoCompleteListPage.SelectCancelledEvent -= HandleSelectCancelled;
            }

            // The page receives ItemsSource and AllowToBeCleared as they are when focus occurs.
            _autoCompleteListPage = new AutoCompleteListPage(ItemsSource, AllowToBeCleared);

            _autoCompleteListPage.SelectItemInListEvent += HandleItemSelected;
            _autoCompleteListPage.AutoCompleteViewClosed += HandleAutoCompleteViewClosed;
            _autoCompleteListPage.SelectCancelledEvent += HandleSelectCancelled;

            _autoCompleteListPage.Open();
        }

        void HandleAutoCompleteViewClosed(object sender, EventArgs e)
        {
            _isAutoCompleteOpen = false;
        }

        /// <summary>
        /// The selected object is the parameter for both CanExecute and Execute; when no command is
        /// bound or CanExecute returns false, the selection is ignored.
        /// </summary>
        private void HandleItemSelected(object sender, AutoCompleteObject e)
        {
            if (ItemSelectedCommand != null && ItemSelectedCommand.CanExecute(e))
            {
                ItemSelectedCommand.Execute(e);
            }
        }

        /// <summary>
        /// The cancellation EventArgs is passed as the command parameter to both CanExecute and
        /// Execute.
        /// </summary>
        private void HandleSelectCancelled(object sender, EventArgs e)
        {
            if (SelectCancelledCommand != null && SelectCancelledCommand.CanExecute(e))
            {
                SelectCancelledCommand.Execute(e);
            }
        }

        /// <summary>
        /// True from the moment a page is opened until that page raises AutoCompleteViewClosed.
        /// </summary>
        bool _isAutoCompleteOpen;

        /// <summary>
        /// Kept so its event handlers can be detached before a new page replaces it.
        /// </summary>
        AutoCompleteListPage _autoCompleteListPage;
    }
}
