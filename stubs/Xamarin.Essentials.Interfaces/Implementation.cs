// Stand-in for the Xamarin.Essentials.Interfaces package's implementations, which 008's MainApplication
// registers: headless, a permission the app asks for is granted (the user taps Allow), and is unknown
// until asked for; the battery reports its charge level, full until a test's or a driver's own call
// sets another; the other interfaces are registered but no caller asks anything of them.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials.Interfaces;

namespace Xamarin.Essentials.Interfaces
{
    public interface IFileSystem
    {
    }

    public interface IConnectivity
    {
    }

    public interface IBattery
    {
        double ChargeLevel { get; }
    }
}

namespace Xamarin.Essentials.Implementation
{
    public class PermissionsImplementation : IPermissions
    {
        private readonly HashSet<Type> _granted = new HashSet<Type>();

        public Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : Permissions.BasePermission, new()
        {
            lock (_granted)
                return Task.FromResult(_granted.Contains(typeof(TPermission)) ? PermissionStatus.Granted : PermissionStatus.Unknown);
        }

        public Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : Permissions.BasePermission, new()
        {
            lock (_granted)
                _granted.Add(typeof(TPermission));
            return Task.FromResult(PermissionStatus.Granted);
        }
    }

    public class FileSystemImplementation : IFileSystem
    {
    }

    public class ConnectivityImplementation : IConnectivity
    {
    }

    public class BatteryImplementation : IBattery
    {
        /// <summary>From 0 (empty) to 1 (full).</summary>
        public double ChargeLevel { get; set; } = 1.0;
    }
}
