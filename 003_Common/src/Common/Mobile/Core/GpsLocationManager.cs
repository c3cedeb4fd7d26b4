/*
 * Receives GPS readings as a Shiny delegate and hands each one to the IGpsListenerManager resolved
 * from the DI container at that moment, awaiting all of its subscribers.
 */
using Common.Mobile.Core.Utilities;
using Shiny.Infrastructure;
using Shiny.Locations;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Common.Mobile.Core
{
    [ExcludeFromCodeCoverage]
    public class GpsLocationManager : IGpsDelegate, IShinyDelegate
    {
        public async Task OnReading(IGpsReading reading)
        {
            var gpsListenerManager = DI.Get<IGpsListenerManager>();
            await gpsListenerManager.RaiseOnReading(reading);
        }
    }
}
