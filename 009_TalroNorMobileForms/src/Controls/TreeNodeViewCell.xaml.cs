/*
 * Hosts a caller-supplied view inside the cell's InnerContentView and exposes a command that
 * broadcasts tree node expansion. Setting Content passes the new view to InnerContentView through
 * the property-changed callback. Executing ExpandNodeCommand switches to the main thread and
 * raises the static NodeExpanded event with the node it was given.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static TalroNor.Mobile.Forms.Controls.TreeViewPage;
namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TreeNodeViewCell : ViewCell
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(TreeNodeViewCell), default(View), BindingMode.OneWay, propertyChanged: HandleItemTemplateChanged);
        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public System.Windows.Input.ICommand ExpandNodeCommand { get; private set; }
        /// <summary>
        /// Static, so one subscription hears expansions from every cell instance.
        /// </summary>
        public static event EventHandler<TreeNode> NodeExpanded;

        public TreeNodeViewCell()
        {
            ExpandNodeCommand = new Command<TreeNode>(async (p) => await ExecuteExpandNodeCommand(p));
            InitializeComponent();
        }

        private System.Threading.Tasks.Task ExecuteExpandNodeCommand(TreeNode p)
        {
            return Device.InvokeOnMainThreadAsync(() =>
            {
                // Raised on the main thread with a null sender, so handlers may update
                // bound UI state directly.
                NodeExpanded?.Invoke(null, p);
            });
        }
        static void HandleItemTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var self = bindable as TreeNodeViewCell;
            if (self == null)
                return;
            // A null or non-View value empties InnerContentView.
            self.InnerContentView.Content = newValue as View;
        }
    }
}
