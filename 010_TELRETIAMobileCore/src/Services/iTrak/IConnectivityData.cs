/*
 * Declares connection and initialization flags, an Initialize call and asynchronous entry into and
 * exit from offline mode.
 */
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IConnectivityData
    {
        bool IsConnected { get; }
        bool IsInitialized { get; }

        void Initialize();
        Task EnterOfflineModeAsync();
        Task ExitOfflineModeAsync();
    }
}
