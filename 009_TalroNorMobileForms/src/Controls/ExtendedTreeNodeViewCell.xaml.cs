/*
 * Shows a bindable Content view inside a tree-node cell, copying each new value into
 * InnerContentView, and exposes ExpandNodeCommand, which raises NodeExpanded for the node passed
 * as the command parameter. The event is static, so one subscription hears expansions from every
 * cell.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using static TalroNor.Mobile.Forms.Controls.ExtendedTreeView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtendedTreeNodeViewCell : ViewCell
    {
        public static event EventHandler<IExtendedTreeNode> NodeExpanded;

        public View Content
        {
            get => (View) GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public ICommand ExpandNodeCommand { get; private set; }

        public ExtendedTreeNodeViewCell()
        {
            // The lambda awaits an already-completed task, so the event fires synchronously while
            // the command runs.
            ExpandNodeCommand = new Command<IExtendedTreeNode>(async p => await ExecuteExpandNodeCommand(p));
            
            InitializeComponent();
        }

        /// <summary>
        /// Handlers run on the calling (UI) thread with a null sender.
        /// </summary>
        private Task ExecuteExpandNodeCommand(IExtendedTreeNode p)
        {
            NodeExpanded?.Invoke(null, p);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every change to Content goes through HandleItemTemplateChanged, so the inner view
        /// follows the bound value.
        /// </summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(
            nameof(Content),
            typeof(View),
            typeof(ExtendedTreeNodeViewCell),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: HandleItemTemplateChanged);

        private static void HandleItemTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is ExtendedTreeNodeViewCell cell)) return;
            // A value that is not a View becomes null, which clears the inner view.
            cell.InnerContentView.Content = newValue as View;
        }
    }
}
