/*
 * Contract for asynchronously reading the current DataSyncAuthenticationInfo and replacing it with
 * a new one.
 */
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    public interface IDataSyncAuthenticationProvider
    {
        Task UpdateAuthenticationInfoAsync(DataSyncAuthenticationInfo authenticationInfo);
        Task<DataSyncAuthenticationInfo> GetCurrentAuthenticationInfoAsync();
    }
}
