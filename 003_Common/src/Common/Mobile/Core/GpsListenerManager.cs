/*
 * Passes each GPS reading to every handler subscribed to OnReading. Handlers are awaited one at a
 * time, in subscription order, so a slow handler delays the next one and a thrown exception stops
 * the rest.
 */
using Shiny.Locations;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Mobile.Core
{
    public class GpsListenerManager : IGpsListenerManager
    {
        public event OnGpsListenerReading OnReading;

        public async Task RaiseOnReading(IGpsReading reading)
        {
            // Takes a snapshot of the handlers. With no subscribers the event is null and the
            // method simply returns.
            var invocationList = OnReading?.GetInvocationList().Cast<OnGpsListenerReading>();

            if (invocationList == null)
            {
                return;
            }

            foreach (var callback in invocationList)
            {
                await callback(reading);
            }
        }
    }
}
