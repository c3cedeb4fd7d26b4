/*
 * A text editor that works as a picker: gaining focus opens a modal tree page for a group instead
 * of accepting typing. On focus it looks up the group by GroupId and builds a fresh TreeViewPage.
 * It initializes that page with the group, TreeViewType and ItemTemplate, then pushes it modally
 * through the root navigation service. Nodes picked on the page are passed to ItemSelectedCommand.
 * A flag set on opening and cleared by the page's TreeViewClosed event keeps a second page from
 * opening while one is shown.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto.Interface;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class TreeView : ExpandableEditor
    {
        /// <summary>
        /// Page built on the latest opening; kept so its handlers can be detached before a
        /// replacement is made.
        /// </summary>
        private TreeViewPage _treeViewPage;
        private TreeViewType _treeViewType;
        private bool _isSecondaryLocation;
        /// <summary>
        /// Set when a page is pushed and cleared only by TreeViewClosed; while true, focus events
        /// open nothing.
        /// </summary>
        private bool _isTreeViewOpen;
        private readonly GroupData _groupData = DI.Get<GroupData>();

        public TreeViewType TreeViewType
        {
            get => _treeViewType;
            set
            {
                if (_treeViewType != value)
                {
                    OnPropertyChanging("TreeViewType");
                    _treeViewType = value;
                    OnPropertyChanged("TreeViewType");
                }
            }
        }
        /// <summary>
        /// Group id handed to GetGroupById to choose what the tree shows; defaults to 0.
        /// </summary>
        public static readonly BindableProperty GroupIdProperty = BindableProperty.Create("GroupId", typeof(int), typeof(TreeView), 0);
        public int GroupId
        {
            get => (int) GetValue(GroupIdProperty);
            set => SetValue(GroupIdProperty, value);
        }

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(TreeView), null);
        public DataTemplate ItemTemplate
        {
            get => (DataTemplate) GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public static readonly BindableProperty ItemSelectedCommandProperty = BindableProperty.Create("ItemSelectedCommand", typeof(ICommand), typeof(TreeView), null);
        public ICommand ItemSelectedCommand
        {
            get => (ICommand) GetValue(ItemSelectedCommandProperty);
            set => SetValue(ItemSelectedCommandProperty, value);
        }

        public bool IsSecondaryLocation
        {
            get => _isSecondaryLocation;
            set
            {
                if (_isSecondaryLocation != value)
                {
                    OnPropertyChanging("IsSecondaryLocation");
                    _isSecondaryLocation = value;
                    OnPropertyChanged("IsSecondaryLocation");
                }
            }
        }

        public TreeView()
        {
            InitializeComponent();

            // Starts out showing the default auto-complete text until the bound value replaces it.
            Text = AutoCompleteObject.Default.AutoCompleteObjectText;
            Focused += HandleFocused;
        }

        private void HandleFocused(object sender, FocusEventArgs e)
        {
            // The editor gives up focus right after receiving it, so the picker page handles the
            // input instead of the editor.
            if (e.IsFocused)
            {
                ((Editor)sender).Unfocus();
            }

            // Repeated focus events before the page closes return here, so only one modal page is
            // open at a time.
            if (_isTreeViewOpen)
            {
                return;
            }

            _isTreeViewOpen = true;
            // Unhooks the previous page so its late events cannot reach this control twice or keep
            // it subscribed.
            if (_treeViewPage != null)
            {
                _treeViewPage.NodeSelected -= HandleNodeSelected;
                _treeViewPage.TreeViewClosed -= HandleTreeViewClosed;
            }
            var group = _groupData.GetGroupById(GroupId);
            _treeViewPage = new TreeViewPage();
            _treeViewPage.NodeSelected += HandleNodeSelected;

            _treeViewPage.TreeViewClosed += HandleTreeViewClosed;


            // Initialize runs before the push so the page already holds the group, type and
            // template when it is shown.
            _treeViewPage.Initialize(group, TreeViewType, ItemTemplate);
            var rootNavigation = DI.Get<IRootNavigation>();
            rootNavigation.PushModalPageAsync(new NavigationPage(_treeViewPage));
        }

        private void HandleTreeViewClosed(object sender, EventArgs e)
        {
            _isTreeViewOpen = false;
        }

        /// <summary>
        /// The command runs only when it is bound and CanExecute accepts the node; otherwise the
        /// selection is ignored.
        /// </summary>
        private void HandleNodeSelected(object sender, ITreeNode e)
        {
            if (ItemSelectedCommand != null && ItemSelectedCommand.CanExecute(e))
            {
                ItemSelectedCommand.Execute(e);
            }
        }
	}
}
