namespace TalroNor.Mobile.Forms.Pages
{
    using System.Diagnostics.CodeAnalysis;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile), ExcludeFromCodeCoverage]
    public partial class ContactCautionListPage : BasePage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactCautionListPage" /> class.
        /// </summary>
        public ContactCautionListPage()
        {
            // Builds the close button, title and caution list from XAML; bindings resolve against
            // the page's BindingContext.
            this.InitializeComponent();
        }
    }
}
