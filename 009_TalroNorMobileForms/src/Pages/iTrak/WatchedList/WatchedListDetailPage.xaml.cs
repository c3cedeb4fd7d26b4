/*
 * Locks the screen to portrait while this page is shown and releases the lock when it is hidden,
 * passing this page's type to every orientation call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.WatchedList
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WatchedListDetailPage : BasePage
    {
        private readonly IOrientationService _orientationService;

        public WatchedListDetailPage()
        {
            _orientationService = DI.Get<IOrientationService>();

            Appearing += On_Appearing;
            Disappearing += On_Disappearing;

            InitializeComponent();
        }

        private void On_Appearing(object sender, EventArgs e)
        {
            // The orientation is cached before the portrait lock is applied.
            _orientationService.CacheOrientation<WatchedListDetailPage>();
            _orientationService.LockToPortrait<WatchedListDetailPage>();
        }

        private void On_Disappearing(object sender, EventArgs e)
        {
            // Uses the same page type key as the appearing handler's calls.
            _orientationService.UnlockOrientation<WatchedListDetailPage>();
        }
    }
}
