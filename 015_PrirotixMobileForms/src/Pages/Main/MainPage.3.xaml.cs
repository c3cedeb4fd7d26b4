using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;
using Common.Mobile.Forms.Pages;

namespace Prirotix.Mobile.Forms.Pages.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class MainPage : BasePage
    {
    }
}
