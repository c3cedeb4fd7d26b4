/*
 * Shows a tree of nodes as a modal page. The user drills into one branch at a time, searches the
 * whole tree, and closes the page by picking a node or cancelling. Initialize supplies the root
 * nodes and the item template. Every change of branch or search text goes through LoadTreeNodes,
 * which builds the list on the thread pool and assigns Nodes on the UI thread. Selecting a node
 * raises NodeSelected and then runs the same close path as cancel, which pops the page once and
 * raises TreeViewClosed.
 */
using TalroNor.Mobile.Forms.Pages;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ExtendedTreeViewPage : BasePage
    {
        #region fields

        /// <summary>
        /// Starts as an empty list so the bound list has a value before the first load; each load
        /// replaces it whole.
        /// </summary>
        private IEnumerable<ExtendedTreeView.IExtendedTreeNode> _nodes = new List<ExtendedTreeView.IExtendedTreeNode>();
        private DataTemplate _itemTemplate;
        private string _searchText;
        /// <summary>
        /// Null until Initialize; a load with no search text and no parent lists it directly, and
        /// both recursive searches start from it.
        /// </summary>
        private IEnumerable<ExtendedTreeView.IExtendedTreeNode> _rootNodes;
        private ExtendedTreeView.IExtendedTreeNode _selectedNode;
        /// <summary>
        /// Lets only one close run at a time, so a cancel and a selection arriving together cannot
        /// both pop the page.
        /// </summary>
        private readonly SemaphoreSlim _commandSemaphore = new SemaphoreSlim(1, 1);
        private ExtendedTreeView.IExtendedTreeNode _parentNode;
        private bool _isClosed = false;

        #endregion

        #region properties

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (_searchText != value)
                {
                    OnPropertyChanging();
                    _searchText = value;
                    OnPropertyChanged();

                    // Each change queues its own background load, and whichever load finishes last
                    // decides what Nodes shows.
                    Task.Run(LoadTreeNodes);
                }
            }
        }

        public IEnumerable<ExtendedTreeView.IExtendedTreeNode> Nodes
        {
            get => _nodes;
            set
            {
                OnPropertyChanging();
                _nodes = value;
                OnPropertyChanged();
            }
        }

        public ExtendedTreeView.IExtendedTreeNode SelectedNode
        {
            get => _selectedNode;
            set
            {
                if (_selectedNode != value)
                {
                    OnPropertyChanging();

                    _selectedNode = value;

                    OnPropertyChanged();
                    // Only a real change notifies and closes the page; setting the same node again
                    // does nothing.
                    RaiseNodeSelected();
                }
            }
        }

        public ExtendedTreeView.IExtendedTreeNode ParentNode
        {
            get => _parentNode;
            set
            {
                if (_parentNode != value)
                {
                    OnPropertyChanging();
                    // Path and HasParent are derived from _parentNode, so they are notified
                    // together with it.
                    OnPropertyChanging(nameof(Path));
                    OnPropertyChanging(nameof(HasParent));

                    _parentNode = value;

                    OnPropertyChanged();
                    OnPropertyChanged(nameof(Path));
                    OnPropertyChanged(nameof(HasParent));
                }
            }
        }

        public string Path
        {
            get
            {
                if (_parentNode == null)
                {
                    return string.Empty;
                }
                else
                {
                    return _parentNode.Text;
                }
            }
        }

        public bool HasParent => _parentNode != null;

        public DataTemplate ItemTemplate
        {
            get => _itemTemplate;
            set
            {
                OnPropertyChanging();

                _itemTemplate = value;

                OnPropertyChanged();
            }
        }

        public ICommand CancelCommand { get; private set; }

        public ICommand GoToParentNodeCommand { get; private set; }

        #endregion

        #region events

        public event EventHandler<ExtendedTreeView.IExtendedTreeNode> NodeSelected;
        public event EventHandler TreeViewClosed;

        #endregion

        #region constructor

        public ExtendedTreeViewPage()
        {
            InitializeComponent();

            CancelCommand = new Command(async () => await ExecuteCancelCommand());
            GoToParentNodeCommand = new Command(ExecuteGoToParentNodeCommand);

            // The page learns of expansion from this cell event; ExecuteCancelCommand removes the
            // handler when the page closes.
            ExtendedTreeNodeViewCell.NodeExpanded += HandleNodeExpanded;

            BindingContext = this;
        }

        #endregion

        #region methods

        public void Initialize(IEnumerable<ExtendedTreeView.IExtendedTreeNode> nodes, DataTemplate itemTemplate)
        {
            _rootNodes = nodes;
            // Sets the template on the list view itself, so the ItemTemplate property is left
            // unchanged.
            nodesListView.ItemTemplate = itemTemplate;

            // Must come after _rootNodes is set, since a load with no parent lists the roots.
            LoadTreeNodes();
        }

        private async Task ExecuteCancelCommand()
        {
            // Checked both before and after the wait: the first check skips waiting once closed,
            // the second catches a close that finished while this call waited.
            if (_isClosed)
            {
                return;
            }

            await _commandSemaphore.WaitAsync();
            try
            {
                if (_isClosed)
                {
                    return;
                }

                _isClosed = true;

                ExtendedTreeNodeViewCell.NodeExpanded -= HandleNodeExpanded;

                await this.Navigation.PopModalAsync();

                TreeViewClosed?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                _commandSemaphore.Release();
            }
        }

        private void ExecuteGoToParentNodeCommand()
        {
            if (ParentNode == null)
            {
                return;
            }

            // Clears the list at once so the old branch is not shown while the new one loads.
            Nodes = new List<ExtendedTreeView.IExtendedTreeNode>();

            if (ParentNode.Id == 1)
            {
                // There is no parent parent
                ParentNode = null;
            }
            else
            {
                // Searches from the roots for the node whose children contain the current parent;
                // a parent that is itself a root yields null, which returns to the root list.
                ParentNode = GetParentNode(ParentNode.Id);
            }

            LoadTreeNodes();
        }

        private void RaiseNodeSelected()
        {
            NodeSelected?.Invoke(this, SelectedNode);

            // Not awaited; NodeSelected is raised before the close, so it comes before
            // TreeViewClosed.
            ExecuteCancelCommand();
        }

        private void HandleNodeExpanded(object sender, ExtendedTreeView.IExtendedTreeNode e)
        {
            // The expanded node becomes the shown branch, but a non-blank search text still takes
            // priority over it.
            ParentNode = e;

            LoadTreeNodes();
        }

        private void LoadTreeNodes()
        {
            // Runs on the thread pool, and Nodes is then assigned on the UI thread. A search text
            // that is not blank takes priority over the current branch.
            Task.Run(() =>
            {
                List<ExtendedTreeView.IExtendedTreeNode> result;
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    //Get search result
                    result = SearchNode().Take(15).ToList();
                }
                else if (ParentNode == null)
                {
                    result = _rootNodes.ToList();
                }
                else
                {
                    result = ParentNode.Children.ToList();
                }

                // The list is built before this call, so the bound view gets a finished snapshot.
                Device.BeginInvokeOnMainThread(() => Nodes = result);
            });
        }

        private ExtendedTreeView.IExtendedTreeNode GetParentNode(int id)
        {
            // A root id has no parent, so a match at the top level returns null.
            var parentNode = _rootNodes.FirstOrDefault(p => p.Id == id);
            if (parentNode != null)
            {
                return null;
            }
            else
            {
                ExtendedTreeView.IExtendedTreeNode parent = null;
                GetParentNode(_rootNodes, id, ref parent);

                return parent;
            }
        }

        /// <summary>
        /// The answer comes back through parent; the return value only signals the level above. For
        /// roots [A], A's children [B], B's children [C] and C's id: level [C] returns C, the loop
        /// over [B] sets parent to B and returns B, and the loop over [A] sees parent already set
        /// and returns null, leaving parent = B.
        /// </summary>
        private ExtendedTreeView.IExtendedTreeNode GetParentNode(IEnumerable<ExtendedTreeView.IExtendedTreeNode> currentLevel, int id, ref ExtendedTreeView.IExtendedTreeNode parent)
        {
            if (currentLevel == null || !currentLevel.Any())
            {
                return null;
            }

            var parentNode = currentLevel.FirstOrDefault(p => p.Id == id);
            if (parentNode != null)
            {
                return parentNode;
            }

            foreach (var node in currentLevel)
            {
                parentNode = GetParentNode(node.Children, id, ref parent);
                // Only the level just above the match records itself; higher levels see parent set
                // and stop looping.
                if (parentNode != null && parent == null)
                {
                    parent = node;
                    return node;
                }
                else if (parent != null)
                {
                    return null;
                }
            }

            return null;
        }

        private IEnumerable<ExtendedTreeView.IExtendedTreeNode> SearchNode()
        {
            var result = new List<ExtendedTreeView.IExtendedTreeNode>();
            SearchNode(_rootNodes, result);

            return result;
        }

        private void SearchNode(IEnumerable<ExtendedTreeView.IExtendedTreeNode> currentLevel, List<ExtendedTreeView.IExtendedTreeNode> categoriesResult)
        {
            // Case-insensitive substring match on Text. Matches at a level are added before any of
            // their descendants. For roots "Fruit" and "Apple" searched with "app", the result is
            // "Apple", then matches under "Fruit", then matches under "Apple".
            var categories = currentLevel.Where(p => p.Text.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) != -1);
            if (categories.Any())
            {
                categoriesResult.AddRange(categories);
            }

            foreach (var child in currentLevel)
            {
                SearchNode(child.Children, categoriesResult);
            }
        }

        #endregion

        public class TreeNode
        {
            public TELRETIA.Dto.Interface.ITreeNode Node { get; protected set; }

            public bool HasChildren { get; protected set; }

            public TreeNode(TELRETIA.Dto.Interface.ITreeNode node)
            {
                // Closes the generic TreeDictionaries over the node's runtime type;
                // Activator.CreateInstance needs that type to have a parameterless constructor.
                var treeDictionariesGenericType = typeof(TELRETIA.Mobile.Core.Services.TalroNor.TreeDictionaries<>).MakeGenericType(node.GetType());

                // The cast throws unless the closed generic type derives from the non-generic
                // TreeDictionaries.
                var treeDictionaries = (TELRETIA.Mobile.Core.Services.TalroNor.TreeDictionaries)Activator.CreateInstance(treeDictionariesGenericType);

                this.Node = node;
                // Set once at construction, from the node's Id.
                this.HasChildren = treeDictionaries.HasChildNodes(node.Id);
            }
        }
    }
}
