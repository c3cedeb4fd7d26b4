/*
 * Keeps this dispatch call detail page in portrait while it is on screen. It caches the current
 * orientation and then locks to portrait each time the page appears, and unlocks when it
 * disappears, keying every call by the page type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TELRETIA.Portable.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TELRETIA.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using iTrak.Mobile.DTO.Properties.en_US;
using Common.Mobile.Core.Interfaces;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DispatchCallInfoDetailPage : BasePage
    {
        private readonly IOrientationService _orientationService;

        public DispatchCallInfoDetailPage()
        {
            _orientationService = DI.Get<IOrientationService>();

            Appearing += On_Appearing;
            Disappearing += On_Disappearing;

            InitializeComponent();
        }

        private void On_Appearing(object sender, EventArgs e)
        {
            // Caching runs before the lock, so the orientation recorded is the one in place when
            // the page appears.
            _orientationService.CacheOrientation<DispatchCallInfoDetailPage>();
            _orientationService.LockToPortrait<DispatchCallInfoDetailPage>();
        }

        private void On_Disappearing(object sender, EventArgs e)
        {
            // Uses the same page type key as the cache and lock calls.
            _orientationService.UnlockOrientation<DispatchCallInfoDetailPage>();
        }
    }
}
