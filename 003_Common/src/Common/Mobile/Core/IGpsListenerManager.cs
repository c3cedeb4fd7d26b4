/*
 * RaiseOnReading takes one GPS reading for the handlers of the async OnReading event.
 */
using Shiny.Locations;
using System.Threading.Tasks;

namespace Common.Mobile.Core
{
	public delegate Task OnGpsListenerReading(IGpsReading reading);

	public interface IGpsListenerManager
	{
		event OnGpsListenerReading OnReading;

		Task RaiseOnReading(IGpsReading reading);
	}
}
