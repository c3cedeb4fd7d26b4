/*
 * Implements a field that opens a modal tree page on focus, instead of taking typed input.
 * HandleFocused drops focus, builds a new ExtendedTreeViewPage from ItemsSource and ItemTemplate,
 * and pushes it modally through the navigation service from DI. The _isTreeViewOpen flag is shared
 * by the handlers and blocks a second page until the current one reports closing or disappears.
 * Each node the page reports as selected is passed to ItemSelectedCommand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExtendedTreeView : ExpandableEditor
	{
		public static readonly BindableProperty ItemTemplateProperty =
		  BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ExtendedTreeView), null, BindingMode.OneWay);

		public static readonly BindableProperty ItemSelectedCommandProperty =
			BindableProperty.Create(nameof(ItemSelectedCommand), typeof(ICommand), typeof(ExtendedTreeView), null, BindingMode.OneWay);

		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<IExtendedTreeNode>), typeof(ExtendedTreeView), null, BindingMode.OneWay);

		public interface IExtendedTreeNode
		{
			int Id { get; }
			string Text { get; }
			bool HasChildren { get; }
			IEnumerable<IExtendedTreeNode> Children { get; }
			object Node { get; }
		}

		private ExtendedTreeViewPage _treeViewPage;
		private bool _isTreeViewOpen = false;

		public DataTemplate ItemTemplate
		{
			get => (DataTemplate)GetValue(ItemTemplateProperty);
			set => SetValue(ItemTemplateProperty, value);
		}

		public ICommand ItemSelectedCommand
		{
			get => (ICommand)GetValue(ItemSelectedCommandProperty);
			set => SetValue(ItemSelectedCommandProperty, value);
		}

		public IEnumerable<IExtendedTreeNode> ItemsSource
		{
			get => (IEnumerable<IExtendedTreeNode>)GetValue(ItemsSourceProperty);
			set => SetValue(ItemsSourceProperty, value);
		}

		public ExtendedTreeView()
		{
			InitializeComponent();

			// The field starts with the default placeholder text from AutoCompleteObject.Default.
			Text = AutoCompleteObject.Default.AutoCompleteObjectText;

			Focused += HandleFocused;
		}

		private void HandleFocused(object sender, FocusEventArgs e)
		{
			// Giving up focus right away lets a later tap raise Focused again and reopen the tree.
			if (e.IsFocused) ((Editor)sender).Unfocus();
			
			// Only one tree page may be open. The flag is cleared by TreeViewClosed or when the
			// tree page disappears.
			if (_isTreeViewOpen) return;
			_isTreeViewOpen = true;

			// Handlers are removed from the previous page so it can no longer select nodes or
			// clear the flag for this control.
			if (_treeViewPage != null)
			{
				_treeViewPage.NodeSelected -= HandleNodeSelected;
				_treeViewPage.TreeViewClosed -= HandleTreeViewClosed;
				_treeViewPage.Disappearing -= HandleTreeViewClosed;
			}

			_treeViewPage = new ExtendedTreeViewPage();
			_treeViewPage.NodeSelected += HandleNodeSelected;
			_treeViewPage.TreeViewClosed += HandleTreeViewClosed;
			// Disappearing also clears the flag, so closing the page by any route allows
			// reopening.
			_treeViewPage.Disappearing += HandleTreeViewClosed;
			_treeViewPage.Initialize(ItemsSource, ItemTemplate);

			var navigation = DI.Get<IRootNavigation>();
			// The push is not awaited; the flag is already set, so repeated focus events in the
			// meantime return early.
			navigation.PushModalPageAsync(new NavigationPage(_treeViewPage));
		}

		private void HandleTreeViewClosed(object sender, EventArgs e)
		{
			_isTreeViewOpen = false;
		}

		private void HandleNodeSelected(object sender, IExtendedTreeNode e)
		{
			// When no command is bound or CanExecute returns false, the selection is ignored.
			if (ItemSelectedCommand != null && ItemSelectedCommand.CanExecute(e))
			{
				ItemSelectedCommand.Execute(e);
			}
		}
	}
}
