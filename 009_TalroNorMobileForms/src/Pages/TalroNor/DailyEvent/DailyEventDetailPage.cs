/*
 * Loads the page's XAML at runtime and builds a tree-node template whose cell shows an item's
 * Name. Styles and converters are looked up in the page's resources first, then in the
 * application's.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using global::TalroNor.Mobile.Forms.Controls;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
	public partial class DailyEventDetailPage : BasePage
	{
		void __InitComponentRuntime ()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof (DailyEventDetailPage));
		}

		DataTemplate CreateTreeNodeTemplate ()
		{
			// The factory runs once per cell, so each node gets its own label and binding.
			return new DataTemplate (() => {
				var label = new Label {
					Style = (Style)FindStaticResource ("TreeNodeLabel")
				};
				label.SetBinding (Label.TextProperty, new Binding ("Name", converter: (IValueConverter)FindStaticResource ("Trim")));

				var cell = new TreeNodeViewCell ();
				cell.SetValue (TreeNodeViewCell.ContentProperty, label);
				return cell;
			});
		}

		object FindStaticResource (string key)
		{
			if (Resources != null && Resources.TryGetValue (key, out var value))
				return value;
			// Reached only when the page has no resource dictionary or its dictionary lacks the
			// key.
			return Application.Current.Resources[key];
		}
	}
}
