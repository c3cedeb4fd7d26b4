using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Forms.Pages;
using TalroNor.Mobile.Core.Interface;
using TalroNor.Mobile.Core.Context;
using TalroNor.Mobile.Core.Collection;
using TalroNor.Mobile.Core.ViewModel.AdminSettings;
using TalroNor.Mobile.Core.ViewModel;
using TalroNor.Mobile.Core.Utilities;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class AdminSettingsPage : BasePage
    {
        /// <summary>
        /// Every command and setting comes through XAML bindings; this constructor assigns no
        /// BindingContext.
        /// </summary>
        public AdminSettingsPage()
        {
            // Named switches stay null until this builds the compiled XAML tree.
            InitializeComponent();
        }
    }
}
