/*
 * Code-behind for a compiled XAML page derived from BasePage, whose constructor only builds the
 * layout declared in the markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TalroNor.Mobile.Forms.PageModels;


namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class GuardTourNotePage : BasePage
	{
        /// <summary>
        /// This class never assigns or reads the page model.
        /// </summary>
        public GuardTourNotePageModel PageModel { get; set; }
        public GuardTourNotePage ()
		{
			InitializeComponent ();
        }
	}
}
