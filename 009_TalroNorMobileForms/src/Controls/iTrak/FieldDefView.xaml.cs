/*
 * Hosts any field view under a caption label and exposes the caption and two identifiers as
 * bindable properties. Assigning Field places the view into the FieldRegion container and raises a
 * change notification. DefaultText changes go straight into the label, while ControlId and PageId
 * are only stored for bindings or callers to read.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.iTrak
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class FieldDefView : ContentView
    {
        View _field;
        /// <summary>
        /// Each assignment adds the given view to FieldRegion's children. OnPropertyChanged is
        /// raised by hand because this is a plain property, not a bindable one.
        /// </summary>
        public virtual View Field
        {
            get { return _field; }
            set
            {
                _field = value;
                FieldRegion.Children.Add(_field);
                OnPropertyChanged(nameof(Field));
            }
        }

        public static readonly BindableProperty ControlIdProperty =
            BindableProperty.Create(nameof(ControlId), typeof(string), typeof(FieldDefView), null, BindingMode.OneWay);

        public string ControlId
        {
            get => (string)GetValue(ControlIdProperty);
            set => SetValue(ControlIdProperty, value);
        }

        public static readonly BindableProperty PageIdProperty =
            BindableProperty.Create(nameof(PageId), typeof(int), typeof(FieldDefView), 0, BindingMode.OneWay);

        public int PageId
        {
            get => (int)GetValue(PageIdProperty);
            set => SetValue(PageIdProperty, value);
        }

        public static readonly BindableProperty DefaultTextProperty =
            BindableProperty.Create(nameof(DefaultText), typeof(string), typeof(FieldDefView), null, BindingMode.OneWay, propertyChanged: HandleTextChanged);

        public string DefaultText
        {
            get => (string)GetValue(DefaultTextProperty);
            set => SetValue(DefaultTextProperty, value);
        }

        public FieldDefView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads newValue instead of DefaultText, and the null-conditional ToString lets a null
        /// caption clear the label instead of throwing.
        /// </summary>
        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefView)bindable;
            control.label.Text = newValue?.ToString();
        }
    }
}
