// Stand-in for Shiny's Android host: the start-up that 008's MainApplication calls with its Startup,
// and the activity hooks of MainActivity. Headless: Init runs the startup's service registrations into
// a service collection and builds it (ShinyHost resolves from it); the hooks have no Android state to
// pass on.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Microsoft.Extensions.DependencyInjection;

namespace Shiny
{
    public interface IShinyStartup
    {
        void ConfigureServices(IServiceCollection services);
    }

    public abstract class ShinyStartup : IShinyStartup
    {
        public abstract void ConfigureServices(IServiceCollection services);
    }

    public static class ShinyHost
    {
        internal static IServiceProvider Services { get; set; }

        public static T Resolve<T>() => Services.GetService<T>();
    }

    public static class AndroidShinyHost
    {
        public static void Init(Application androidApp, IShinyStartup startup = null)
        {
            var services = new ServiceCollection();
            startup?.ConfigureServices(services);
            ShinyHost.Services = services.BuildServiceProvider();
        }
    }

    public static class PlatformExtensions
    {
        public static void ShinyOnCreate(this Activity activity)
        {
        }

        public static void ShinyOnNewIntent(this Activity activity, Intent intent)
        {
        }

        public static void ShinyRequestPermissionsResult(this Activity activity, int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
