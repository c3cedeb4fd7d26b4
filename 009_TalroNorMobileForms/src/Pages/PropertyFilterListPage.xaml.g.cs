using FFImageLoading.Forms;
using TalroNor.Mobile.Forms.Pages;
using Prirotix.Mobile.Forms;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage()]
    [XamlFilePath(@"Pages\TalroNor\Property\PropertyFilterListPage.xaml")]
    public partial class PropertyFilterListPage : BasePage {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::TalroNor.Mobile.Forms.Pages.BasePage This;
        
        public PropertyFilterListPage() {
            this.InitializeComponent();
        }
    }
}
