using Common.Mobile.Core;
using Microsoft.Extensions.DependencyInjection;
using Shiny;

namespace TalroNor.Mobile.Droid
{
    /// <summary>
    /// Shiny's start-up: the GPS, whose readings go to the GPS location manager.
    /// </summary>
    public class Startup : ShinyStartup
    {
        public override void ConfigureServices(IServiceCollection services)
        {
            services.UseGps<GpsLocationManager>();
        }
    }
}
