// Stand-in for the Xamarin.Essentials.Interfaces package, which is not served: the interfaces over
// the real Xamarin.Essentials that 003 calls, written from those calls.
using System.Threading.Tasks;

namespace Xamarin.Essentials.Interfaces
{
    public interface IPermissions
    {
        Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : Permissions.BasePermission, new();

        Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : Permissions.BasePermission, new();
    }
}
