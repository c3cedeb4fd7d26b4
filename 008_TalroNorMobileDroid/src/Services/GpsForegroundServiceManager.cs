/*
 * Passes the GPS foreground service's static start, stop and running flag through
 * IGpsForegroundServiceManager, so code that depends on the interface can control the service.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Interfaces;

namespace TalroNor.Mobile.Droid.Services
{
    [ExcludeFromCodeCoverage]
    public class GpsForegroundServiceManager : IGpsForegroundServiceManager
    {
        public bool IsRunning => GpsForegroundService.IsRunning;

        public void StartService()
        {
            GpsForegroundService.StartService();
        }

        public void StopService()
        {
            GpsForegroundService.StopService();
        }
    }
}
