namespace TalroNor.Mobile.Forms.Pages
{
	using System.Diagnostics.CodeAnalysis;

	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	[SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1600:ElementsMustBeDocumented", Justification = "No XAML Class Info")]
	[ExcludeFromCodeCoverage]
	public partial class ContactCautionPage : BasePage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContactCautionPage" /> class.
		/// </summary>
		public ContactCautionPage()
	{
			// Builds the compiled XAML view, whose bindings expect Title, Cautions and
			// CloseCommand on the binding context.
			this.InitializeComponent();
	}
	}
}
