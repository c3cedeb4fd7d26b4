// Stand-in for the Plugin.Permissions package, which is not served: only the permission-result hook that
// 008's MainActivity forwards to. Nothing here asks for a permission, so no request waits for a result.
using Android.Content.PM;

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
