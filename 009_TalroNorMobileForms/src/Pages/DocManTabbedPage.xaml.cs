/*
 * Declares a tabbed page whose XAML is loaded by the parameterless constructor; the document-set
 * constructor chains to it, then builds a page model from the set, binds it, and initializes it.
 */
using TELRETIA.Dto;
using TalroNor.Mobile.Forms.PageModels;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.CustomPages;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    [ExcludeFromCodeCoverage]
    public partial class DocManTabbedPage : BindableTabbedPage
    {
        #region Constructor

        public DocManTabbedPage()
        {
            this.InitializeComponent();
        }

        public DocManTabbedPage(EntityMappedDocumentSet documentSet) : this()
        {
            DocManTabbedPageModel model = new DocManTabbedPageModel(documentSet);

            this.BindingContext = model;

            // Init runs only after the model has become the binding context.
            model.Init();
        }

        #endregion
    }
}
