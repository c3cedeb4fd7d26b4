// Stand-in for Plugin.Connectivity's CrossConnectivity: the connectivity of this machine, which is
// connected while any of its network interfaces but the loopback is up.
using System;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        static readonly Lazy<IConnectivity> Implementation = new Lazy<IConnectivity>(() => new ConnectivityImplementation());

        public static IConnectivity Current => Implementation.Value;

        sealed class ConnectivityImplementation : IConnectivity
        {
            public ConnectivityImplementation()
            {
                NetworkChange.NetworkAvailabilityChanged += (sender, e) =>
                    ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = e.IsAvailable });
            }

            public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();

            public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
        }
    }
}
