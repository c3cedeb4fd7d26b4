using System.Timers;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Maps;
using Common.Mobile.Forms.Pages;
using Common.Mobile.Forms.Popups;
using Common.Mobile.Core.Contracts.Services;
using Common.Mobile.Core.ObjectModel;
using Prirotix.Mobile.Core.ViewModels.MainApp;
using Prirotix.Mobile.Core.ViewModels.MainApp.Indicents;
using Prirotix.Mobile.Core.ViewModels.Popups;
using Prirotix.Mobile.Forms.Controls;

namespace Prirotix.Mobile.Forms.Pages.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class MainPage : BasePage
    {
        public MainPage()
        {
            // Builds the compiled XAML tree; named elements such as map stay null until this has
            // run.
            InitializeComponent();
        }

        /// <summary>
        /// Null until BindingContext is set, or when it holds anything other than a MainViewModel,
        /// so callers must check for null.
        /// </summary>
        MainViewModel vm => BindingContext as MainViewModel;
    }
}
