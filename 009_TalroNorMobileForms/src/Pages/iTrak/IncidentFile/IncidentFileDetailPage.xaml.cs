/*
 * Code-behind for an incident file detail page that builds its compiled layout when constructed
 * and calls GetChecklistCount on its page model whenever the page appears.
 */
#pragma warning disable 1591

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile {
    using System.Diagnostics.CodeAnalysis;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System.Runtime.CompilerServices;
    using Prirotix.Mobile.Forms;
    
    
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("Pages\\iTrak\\IncidentFile\\IncidentFileDetailPage.xaml")]
    [ExcludeFromCodeCoverage()]
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class IncidentFileDetailPage : BasePage {
        
        public IncidentFileDetailPage() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// BindingContext must already hold an IncidentFileDetailPageModel when the page appears;
        /// otherwise the cast or the call throws.
        /// </summary>
        protected override void OnAppearing() {
            base.OnAppearing();
            ((global::TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile.IncidentFileDetailPageModel)(this.BindingContext)).GetChecklistCount();
        }
    }
}
