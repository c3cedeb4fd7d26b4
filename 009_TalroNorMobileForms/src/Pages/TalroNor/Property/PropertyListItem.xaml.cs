/*
 * A reusable Grid-based list item that exposes bindable properties so a containing page can pass
 * in two commands, two integer identifiers, a case number string, four control-identifier strings
 * and two visibility flags. Each CLR property is a thin wrapper over GetValue and SetValue on its
 * static BindableProperty, so a binding and a direct assignment share one stored value. Every
 * property is created with two-way binding as its default mode. The constructor only loads the
 * XAML part of the class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;



using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Property
{
    [ExcludeFromCodeCoverage]
    public partial class PropertyListItem : Grid
    {
        /// <summary>
        /// The name string passed to Create must match the CLR property name, because XAML and
        /// bindings find the property by that name. The default of null means ClickCommand reads
        /// null until a command is bound or set.
        /// </summary>
        public static readonly BindableProperty ClickCommandProperty = BindableProperty.Create(
    "ClickCommand",
    typeof(ICommand),
    typeof(PropertyListItem), null, BindingMode.TwoWay);
        /// <summary>
        /// GroupId and PageId are typed int and are set by the container through bindings or
        /// directly.
        /// </summary>
        public static readonly BindableProperty GroupIdProperty = BindableProperty.Create(
    "GroupId",
    typeof(int),
    typeof(PropertyListItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty PageIdProperty = BindableProperty.Create(
    "PageId",
    typeof(int),
    typeof(PropertyListItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty CaseNumberProperty = BindableProperty.Create(
    "CaseNumber",
    typeof(string),
    typeof(PropertyListItem), null, BindingMode.TwoWay);
        /// <summary>
        /// Defaults to true, so ShouldShowCaseNumber reads true until a binding or setter supplies
        /// false.
        /// </summary>
        public static readonly BindableProperty ShouldShowCaseNumberProperty = BindableProperty.Create(
    "ShouldShowCaseNumber",
    typeof(bool),
    typeof(PropertyListItem), true, BindingMode.TwoWay);
        /// <summary>
        /// The four ControlId properties are plain strings with a null default, each set per item
        /// by the container.
        /// </summary>
        public static readonly BindableProperty TypeControlIdProperty = BindableProperty.Create(
            "TypeControlId",
            typeof(string),
            typeof(PropertyListItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty ColorControlIdProperty = BindableProperty.Create(
            "ColorControlId",
            typeof(string),
            typeof(PropertyListItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty BrandControlIdProperty = BindableProperty.Create(
            "BrandControlId",
            typeof(string),
            typeof(PropertyListItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty CaseNumberControlIdProperty = BindableProperty.Create(
            "CaseNumberControlId",
            typeof(string),
            typeof(PropertyListItem), null, BindingMode.TwoWay);
        /// <summary>
        /// Defaults to false, the opposite of ShouldShowCaseNumber's default, so IsAddButtonVisible
        /// reads false until a binding or setter turns it on.
        /// </summary>
        public static readonly BindableProperty IsAddButtonVisibleProperty = BindableProperty.Create(
            "IsAddButtonVisible",
            typeof(bool),
            typeof(PropertyListItem), false, BindingMode.TwoWay);
        public static readonly BindableProperty AddButtonCommandProperty = BindableProperty.Create(
                "AddButtonCommand",
                typeof(ICommand),
                typeof(PropertyListItem), null, BindingMode.TwoWay);

        /// <summary>
        /// Keep these setters free of extra logic: bindings and XAML write through SetValue
        /// directly and skip the CLR setter. React to changes through a propertyChanged callback on
        /// the BindableProperty instead.
        /// </summary>
        public ICommand ClickCommand
        {
            get => (ICommand)GetValue(ClickCommandProperty);
            set => SetValue(ClickCommandProperty, value);
        }

        public int GroupId
        {
            get => (int)GetValue(GroupIdProperty);
            set => SetValue(GroupIdProperty, value);
        }

        public int PageId
        {
            get => (int)GetValue(PageIdProperty);
            set => SetValue(PageIdProperty, value);
        }

        public string CaseNumber
        {
            get => (string)GetValue(CaseNumberProperty);
            set => SetValue(CaseNumberProperty, value);
        }

        public bool ShouldShowCaseNumber
        {
            get => (bool)GetValue(ShouldShowCaseNumberProperty);
            set => SetValue(ShouldShowCaseNumberProperty, value);
        }

        public string TypeControlId
        {
            get => (string)GetValue(TypeControlIdProperty);
            set => SetValue(TypeControlIdProperty, value);
        }

        public string ColorControlId
        {
            get => (string)GetValue(ColorControlIdProperty);
            set => SetValue(ColorControlIdProperty, value);
        }

        public string BrandControlId
        {
            get => (string)GetValue(BrandControlIdProperty);
            set => SetValue(BrandControlIdProperty, value);
        }

        public string CaseNumberControlId
        {
            get => (string)GetValue(CaseNumberControlIdProperty);
            set => SetValue(CaseNumberControlIdProperty, value);
        }

        public bool IsAddButtonVisible
        {
            get => (bool)GetValue(IsAddButtonVisibleProperty);
            set => SetValue(IsAddButtonVisibleProperty, value);
        }
        public ICommand AddButtonCommand
        {
            get => (ICommand)GetValue(AddButtonCommandProperty);
            set => SetValue(AddButtonCommandProperty, value);
        }

        /// <summary>
        /// InitializeComponent, from the XAML half of this partial class, builds the child views
        /// and must run before they are used.
        /// </summary>
        public PropertyListItem()
        {
            InitializeComponent();
        }
    }
}
