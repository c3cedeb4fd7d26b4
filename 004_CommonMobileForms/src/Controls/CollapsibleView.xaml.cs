/*
 * A titled panel whose detail area is shown or hidden by tapping the title region, with a minus or
 * plus image marking the state. The constructor builds the XAML, attaches one tap recognizer and
 * starts expanded. The tap handler flips the detail's visibility and the image together. Setting
 * IsDefaultCollapsed to true collapses the panel through its change callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollapsibleView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(CollapsibleView), default);

        public static readonly BindableProperty IsDefaultCollapsedProperty =
            BindableProperty.Create(nameof(IsDefaultCollapsed), typeof(bool), typeof(CollapsibleView), false, BindingMode.OneWay, default, OnIsDefaultCollapsedChanged);

        private TapGestureRecognizer _tapRecognizer; 
        private ContentView _detail;

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsDefaultCollapsed
        {
            get => (bool)GetValue(IsDefaultCollapsedProperty);
            set => SetValue(IsDefaultCollapsedProperty, value);
        }

        public virtual ContentView Detail
        {
            get => _detail;
            set
            {
                _detail = value;
                // Only the inner Content of the given view is moved into DetailRegion, so the
                // wrapper is kept in _detail but not displayed; a null value throws when its
                // Content is read.
                DetailRegion.Content = _detail.Content;
                OnPropertyChanged();
            }
        }

        public CollapsibleView()
        {
            InitializeComponent();

            SetupTapGestureRecognizer();

            CollapseImage.Source = "minus_lightGray_solo.png";
        }


        private void SetupTapGestureRecognizer()
        {
            _tapRecognizer = new TapGestureRecognizer();
            TitleRegion.GestureRecognizers.Add(_tapRecognizer);
            _tapRecognizer.Tapped += TapRecognizerTapped;
        }

        private void TapRecognizerTapped(object sender, EventArgs e)
        {
            // DetailRegion's visibility is the only state, and the image follows it: minus means
            // expanded, plus means collapsed.
            if (DetailRegion.IsVisible)
            {
                DetailRegion.IsVisible = false;
                CollapseImage.Source = "plus_lightGray_solo.png";
            }
            else
            {
                DetailRegion.IsVisible = true;
                CollapseImage.Source = "minus_lightGray_solo.png";
            }

        }

        private static void OnIsDefaultCollapsedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CollapsibleView;
            if (control == null)
                return;

            // Only a change to true has an effect; setting the property back to false leaves a
            // collapsed panel collapsed until it is tapped.
            if (control.IsDefaultCollapsed)
            {
                control.DetailRegion.IsVisible = false;
                control.CollapseImage.Source = "plus_lightGray_solo.png";
            }
        }
    }
}
