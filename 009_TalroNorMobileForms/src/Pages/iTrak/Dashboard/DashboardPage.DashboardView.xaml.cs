/*
 * Builds a read-only dashboard page whose content is a new DashboardView titled "Dashboard", and
 * exposes its view model as DashboardPageVM.
 */
using TalroNor.Mobile.Forms.ViewModels.iTrak.Dashboard;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DashboardPage : BasePage
    {
        /// <summary>
        /// The cast throws InvalidCastException when ViewModel holds another type, and yields null
        /// when ViewModel is null.
        /// </summary>
        public DashboardPageVM TypedViewModel => (DashboardPageVM)this.ViewModel;

        public DashboardPage() : base(null, ModeEnum.Readonly)
        {
            this.SetContent(
                page: this,
                view: new DashboardView(),
                title: "Dashboard"
                );
        }
    }
}
