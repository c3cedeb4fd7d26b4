/*
 * Page deriving from BasePage whose content is built entirely from its matching XAML markup.
 */
namespace TalroNor.Mobile.Forms.Pages {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ContactPhoneDetailPage : BasePage {
        
        public ContactPhoneDetailPage() {
            // Without this call, none of the elements declared in the XAML are created.
            this.InitializeComponent();
        }
    }
}
