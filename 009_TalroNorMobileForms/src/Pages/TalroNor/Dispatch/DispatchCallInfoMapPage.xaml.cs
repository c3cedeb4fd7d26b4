/*
 * Holds the page in portrait and centres its map on the first pin while shown, then releases the
 * orientation lock when the page leaves, using one orientation service resolved in the
 * constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DispatchCallInfoMapPage : BasePage
    {
        private readonly IOrientationService _orientationService;

        public DispatchCallInfoMapPage()
        {
            _orientationService = DI.Get<IOrientationService>();
            Appearing += On_Appearing;
            Disappearing += On_Disappearing;
            InitializeComponent();
        }

        private void On_Appearing(object sender, EventArgs e)
        {
            // Caching runs before locking, so what gets cached is the orientation the page was
            // entered in.
            _orientationService.CacheOrientation<DispatchCallInfoMapPage>();
            _orientationService.LockToPortrait<DispatchCallInfoMapPage>();
            // Null when ItemsSource is not an ObservableCollection<Pin> or is empty; the map then
            // keeps its current region.
            var pin = (map.ItemsSource as ObservableCollection<Pin>)?.FirstOrDefault();
            if (pin != null)
                map.MoveToRegion(MapSpan.FromCenterAndRadius(pin.Position, Distance.FromMiles(4)));
            // Runs whether or not a pin was found.
            map.IsVisible = true;
        }

        private void On_Disappearing(object sender, EventArgs e)
        {
            _orientationService.UnlockOrientation<DispatchCallInfoMapPage>();
        }
    }
}
