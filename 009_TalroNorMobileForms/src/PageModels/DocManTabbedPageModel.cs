/*
 * Shows a document set's categories as a tree and tracks which category is selected; the child tab
 * page models read that selection through their Parent. The constructor builds the tree nodes
 * recursively and preselects the first top-level category, or null if there are none. Init then
 * resolves the notes and document tab pages with this model as their parent. A tap on a tree node
 * runs CategorySelectedCommand, which sets SelectedCategory, and the change notification from that
 * setter is what the tabs listen for.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using static TalroNor.Mobile.Forms.Controls.ExtendedTreeView;
using TELRETIA.Dto;
using TELRETIA.Portable.Application.Interface.Model;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class DocManTabbedPageModel : TalroNorBasePageModel
    {
	    	public EntityMappedDocumentSet DocumentSet { get; }

        private IList<Page> _tabList;
        public IList<Page> TabList
        {
	        get => _tabList;
	        set
	        {
		        if (!Equals(_tabList, value))
		        {
			        _tabList = value;
					RaisePropertyChanged(nameof(TabList));
		        }
	        }
        }

		private readonly IEnumerable<IExtendedTreeNode> _categories;
		public IEnumerable<IExtendedTreeNode> Categories => _categories;

		private IEntityMappedDocumentCategory _selectedCategory;
		public IEntityMappedDocumentCategory SelectedCategory
		{
			get => _selectedCategory;
			set
			{
				if (_selectedCategory != value)
				{
					_selectedCategory = value;
					RaisePropertyChanged(nameof(SelectedCategory));
				}
			}
		}

		public ICommand CategorySelectedCommand { get; private set; }

	    public DocManTabbedPageModel(EntityMappedDocumentSet documentSet)
	    {
		    DocumentSet = documentSet;
		    _categories = CreateTree(DocumentSet.Categories);
		    // The field is set directly, so no change notification is raised during construction.
		    _selectedCategory = documentSet.Categories.FirstOrDefault();

    		// The command passes the tapped tree node to the handler.
    		CategorySelectedCommand = GetTapCommand<IExtendedTreeNode>(ExecuteCategorySelectedCommand);
	    }

		public void Init()
		{
			var list = new List<Page>
			{
				ResolvePageModel<DocManNotePageModel>(null, this),
				ResolvePageModel<DocManDocumentPageModel>(null, this)
			};
			TabList = list;
		}

		private void ExecuteCategorySelectedCommand(IExtendedTreeNode node)
		{
			// If the node's payload is not a category, the selection becomes null and the notes
			// tab shows its placeholder text.
			var reportData = node.Node as IEntityMappedDocumentCategory;
			SelectedCategory = reportData;
		}

		/// <summary>
		/// Recurses through each category's Items, so the depth of the tree matches the nesting of
		/// the categories.
		/// </summary>
		private IEnumerable<IExtendedTreeNode> CreateTree(List<EntityMappedDocumentCategory> categories)
		{
			var list = new List<IExtendedTreeNode>();
			foreach (var category in categories)
			{
				var item = new CategoryTreeNode(category);
				item.Children = CreateTree(category.Items);
				list.Add(item);
			}
			return list;
		}
		private class CategoryTreeNode : IExtendedTreeNode
		{
			private readonly EntityMappedDocumentCategory _category;
			/// <summary>
			/// Uses DocumentSetId when it has a value and otherwise falls back to the category
			/// object's hash code.
			/// </summary>
			public int Id => _category.DocumentSetId ?? _category.GetHashCode();
			public string Text => _category.Name;
			/// <summary>
			/// Reads the category's own Items rather than the Children list assigned to this node.
			/// </summary>
			public bool HasChildren => _category.Items.Count > 0;
			public IEnumerable<IExtendedTreeNode> Children { get; set; }
			public object Node => _category;

			public CategoryTreeNode(EntityMappedDocumentCategory category)
			{
				_category = category;
				// Starts with an empty list so Children is not null before CreateTree assigns the
				// real child nodes.
				Children = new List<IExtendedTreeNode>();
			}
		}
	}
}
