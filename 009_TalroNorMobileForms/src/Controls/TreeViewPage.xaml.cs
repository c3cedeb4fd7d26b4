/*
 * A modal picker page for browsing a hierarchy of locations, incident types or violations in pages
 * of 50, with text search; choosing a node raises NodeSelected and closes the page. Initialize
 * must run first, because it picks the TreeDictionaries source that every load reads. Each load
 * runs GetNodes on a worker thread and then replaces or extends Nodes on the main thread.
 * ParentNode, _currentPage and _hasNodesToLoad together decide what the next load fetches, and
 * every navigation step resets paging to page 1. A static cell event drives drilling into a node,
 * and a semaphore keeps closing from happening twice.
 */
using Common.Mobile.Forms.Helpers;
using TELRETIA.Dto.Interface;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Pages;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class TreeViewPage : BasePage
    {

        private TELRETIA.Dto.Group _group;
        private TreeViewType _treeViewType;
        private DataTemplate _itemTemplate;
        private string _searchText;
        /// <summary>
        /// Bound list of the current level or of search results; page 1 replaces its contents and
        /// later pages append to it.
        /// </summary>
        private Common.Mobile.Forms.Helpers.ObservableRangeCollection<TreeNode> _nodes = new Common.Mobile.Forms.Helpers.ObservableRangeCollection<TreeNode>();
        /// <summary>
        /// Lets one close run at a time, so the back button and a selection cannot both pop the
        /// modal.
        /// </summary>
        private readonly SemaphoreSlim _commandSemaphore = new SemaphoreSlim(1, 1);
        private TreeNode _selectedNode;
        private TreeNode _parentNode;
        /// <summary>
        /// Becomes true again on each navigation; after a load it stays true only if that load
        /// returned a full page.
        /// </summary>
        private bool _hasNodesToLoad = true;
        /// <summary>
        /// One-based page index passed to the dictionary queries.
        /// </summary>
        private int _currentPage = 1;
        private int _pageSize = 50;
        private bool _isLoading;
        private bool _isClosed;
        /// <summary>
        /// The most recent search load; later searches chain onto it so loads for successive
        /// keystrokes never run at the same time.
        /// </summary>
        private Task _lastSearch;
        private TreeDictionaries _treeDictionaries;

        /// <summary>
        /// Root of the tree for this group and view type, with 1 as the fallback for no group, a
        /// missing id or any other type. For example, a Location view whose group has LocationId 7
        /// gives 7.
        /// </summary>
        private int TopLevelNodeId
        {
            get
            {
                if (_group == null)
                {
                    return 1;
                }

                return _treeViewType switch
                {
                    TreeViewType.Location => _group.LocationId ?? 1,
                    TreeViewType.SecondaryLocation => _group.fk_SecondaryLocation ?? 1,
                    TreeViewType.IncidentType => _group.IncidentTypeId ?? 1,
                    TreeViewType.Violation => _group.ViolationId ?? 1,
                    _ => 1,
                };
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (_searchText != value)
                {
                    OnPropertyChanging();
                    _searchText = value;
                    _currentPage = 1;
                    _hasNodesToLoad = true;
                    OnPropertyChanged();


                    // When the previous search has finished, the load starts at once; otherwise it
                    // waits behind that search.
                    if (_lastSearch == null || _lastSearch.IsCompleted)
                    {
                        _lastSearch = LoadTreeNodes();
                    }
                    else
                    {
                        // The queued load is returned and unwrapped, so _lastSearch completes
                        // when that load has finished.
                        _lastSearch = _lastSearch.ContinueWith(t =>
                        {
                            // Paging is reset again inside the queued load, since a page change
                            // made while it waited would otherwise carry over.
                            _currentPage = 1;
                            _hasNodesToLoad = true;
                            return LoadTreeNodes();
                        }).Unwrap();
                    }
                }
            }
        }

        public Common.Mobile.Forms.Helpers.ObservableRangeCollection<TreeNode> Nodes
        {
            get => _nodes;
            set
            {
                OnPropertyChanging();
                _nodes = value;
                OnPropertyChanged();
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                OnPropertyChanging();
                _isLoading = value;
                OnPropertyChanged();
            }
        }

        public TreeNode SelectedNode
        {
            get => _selectedNode;
            set
            {
                if (_selectedNode != value)
                {
                    OnPropertyChanging();
                    _selectedNode = value;
                    OnPropertyChanged();
                    RaiseNodeSelected();
                }
            }
        }
        public TreeNode ParentNode
        {
            get
            {
                return _parentNode;
            }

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

                return _parentNode.Node.FullString;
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

        public ICommand LoadNextPageCommand { get; private set; }

        public event EventHandler<ITreeNode> NodeSelected;

        public event EventHandler TreeViewClosed;

        public TreeViewPage()
        {
            InitializeComponent();

            CancelCommand = new Xamarin.Forms.Command(async () => await ExecuteCancelCommand());
            GoToParentNodeCommand = new Xamarin.Forms.Command(ExecuteGoToParentNodeCommand);
            // HasNodesToLoad acts as the command's CanExecute.
            LoadNextPageCommand = new Xamarin.Forms.Command(ExecuteLoadNextPageCommand, HasNodesToLoad);

            // NodeExpanded is a static event, so this page is subscribed only while it is shown
            // and not closed.
            TreeNodeViewCell.NodeExpanded += HandleNodeExpanded;

            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing the handler before adding it keeps a single subscription, even though the
            // constructor already added one. A closed page stays unsubscribed.
            TreeNodeViewCell.NodeExpanded -= HandleNodeExpanded;
            if (!_isClosed)
            {
                TreeNodeViewCell.NodeExpanded += HandleNodeExpanded;
            }
        }

        protected override void OnDisappearing()
        {
            TreeNodeViewCell.NodeExpanded -= HandleNodeExpanded;
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // The cancel path pops the modal itself, so returning true stops the default back
            // handling from navigating as well.
            _ = ExecuteCancelCommand();
            return true;
        }

        /// <summary>
        /// Sets up the page for a group and view type and starts the first load without awaiting
        /// it.
        /// </summary>
        public void Initialize(TELRETIA.Dto.Group group, TreeViewType treeViewType, DataTemplate itemTemplate)
        {
            _group = group;
            _treeViewType = treeViewType;
            _hasNodesToLoad = true;
            _currentPage = 1;

            switch (treeViewType)
            {
                case TreeViewType.IncidentType:
                    _treeDictionaries = new TreeDictionaries<TELRETIA.Dto.HIncidentType>();
                    break;
                case TreeViewType.Violation:
                    _treeDictionaries = new TreeDictionaries<TELRETIA.Dto.HViolation>();
                    break;
                // Location and SecondaryLocation both read from the HLocation dictionary.
                default:
                    _treeDictionaries = new TreeDictionaries<TELRETIA.Dto.HLocation>();
                    break;
            }

            nodesListView.ItemTemplate = itemTemplate;
            LoadTreeNodes();
        }

        private async Task ExecuteCancelCommand()
        {
            // _isClosed is checked once without the lock and once inside it, so a second
            // concurrent caller returns without popping again.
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
                TreeNodeViewCell.NodeExpanded -= HandleNodeExpanded;

                await Navigation.PopModalAsync();

                if (TreeViewClosed != null)
                {
                    TreeViewClosed?.Invoke(this, EventArgs.Empty);
                }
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

            _currentPage = 1;
            _hasNodesToLoad = true;

            // Going up from the group's own root, or from a child of the global root 1, clears the
            // parent. GetNodes then shows the root view again. Otherwise, for example at node 12
            // whose ParentID is 5, node 5 is loaded and becomes the parent, and its children are
            // listed.
            if (ParentNode.Node.Id == TopLevelNodeId)
            {
                ParentNode = null;
            }
            else if (ParentNode.Node.ParentID == 1)
            {
                ParentNode = null;
            }
            else
            {
                ParentNode = new TreeNode(_treeDictionaries.LoadNode(ParentNode.Node.ParentID));
            }

            LoadTreeNodes();
        }

        private void ExecuteLoadNextPageCommand()
        {
            // Only one next-page request can be in flight at a time.
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;
            _currentPage++;

            // LoadTreeNodes also clears IsLoading in its own callback; this continuation clears it
            // again once the load task completes.
            System.Threading.Tasks.Task.Run(() =>
            {
                return LoadTreeNodes().ContinueWith(t =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsLoading = false;
                    });
                });
            });
        }

        /// <summary>
        /// True only when the last fetch filled a page and the list holds at least one page. With
        /// 50 nodes listed after a full 50-node fetch, another page is offered; after a 30-node
        /// fetch, it is not.
        /// </summary>
        private bool HasNodesToLoad()
        {
            return _hasNodesToLoad && Nodes.Count() >= _pageSize;
        }

        /// <summary>
        /// Passes the chosen node's ITreeNode to subscribers and then closes the page without
        /// awaiting.
        /// </summary>
        private void RaiseNodeSelected()
        {
            if (NodeSelected != null)
            {
                NodeSelected?.Invoke(this, SelectedNode.Node);
            }

            ExecuteCancelCommand();
        }

        /// <summary>
        /// Raised by any expanded cell; the expanded node becomes the parent and its children are
        /// loaded from page 1.
        /// </summary>
        private void HandleNodeExpanded(object sender, TreeNode e)
        {
            ParentNode = e;
            _currentPage = 1;
            _hasNodesToLoad = true;
            LoadTreeNodes();
        }

        /// <summary>
        /// The returned task completes once the main-thread update has been posted, which can be
        /// before Nodes has actually changed.
        /// </summary>
        private Task LoadTreeNodes()
        {
            IsLoading = true;

            return System.Threading.Tasks.Task.Run(() =>
            {
                var nodes = GetNodes();
                // A full page, such as 50 nodes, means another page may exist; a shorter result
                // ends paging for this view.
                _hasNodesToLoad = nodes.Count >= _pageSize;
                // The Select is deferred, so the TreeNode wrappers and their child lookups are
                // built only when the sequence is enumerated, not here on the worker thread.
                var treeNodes = nodes.Select(x => new TreeNode(x));

                Device.BeginInvokeOnMainThread(() =>
                {
                    if (_currentPage == 1)
                    {
                        Nodes.ReplaceRange(treeNodes);
                    }
                    else
                    {
                        Nodes.AddRange(treeNodes, NotifyCollectionChangedAction.Add);
                    }

                    IsLoading = false;
                });
            });
        }

        private List<ITreeNode> GetNodes()
        {
            var nodes = new List<ITreeNode>();

            // A search clears the parent and gives a flat list of matches under TopLevelNodeId
            // instead of one level's children.
            if (!string.IsNullOrEmpty(SearchText))
            {
                ParentNode = null;
                nodes = _treeDictionaries.SearchNodes(SearchText, _currentPage, _pageSize, TopLevelNodeId);
            }
            else
            {
                var nodeId = ParentNode?.Node?.Id ?? TopLevelNodeId;

                // With no parent and a group-specific root, such as 7, the list holds only that
                // single node, so the user starts by expanding it. Under the global root 1, its
                // children are listed directly.
                if (ParentNode == null && TopLevelNodeId > 1)
                {
                    var node = _treeDictionaries.LoadNode(TopLevelNodeId);
                    if (node != null)
                    {
                        nodes.Add(node);
                    }
                }
                else
                {
                    nodes = _treeDictionaries.LoadChildNodes(nodeId, _currentPage, _pageSize);
                }
            }

            return nodes;
        }

        /// <summary>
        /// Wraps an ITreeNode and records whether it has children, using a TreeDictionaries built
        /// for the node's own runtime type through reflection. HasChildren is computed once, when
        /// the wrapper is created.
        /// </summary>
        public class TreeNode
        {
            public ITreeNode Node { get; protected set; }
            public bool HasChildren { get; protected set; }

            public TreeNode(ITreeNode node)
            {
                var genericType = typeof(TreeDictionaries<>);
                var treeDictionaries = (TreeDictionaries)Activator.CreateInstance(genericType.MakeGenericType(node.GetType()));

                Node = node;
                HasChildren = treeDictionaries.HasChildNodes(node.Id);
            }
        }
    }
}
