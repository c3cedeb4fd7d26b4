// Stand-in for the Android-only part of Xamarin.Essentials, its Platform class, which the netstandard
// build served here lacks: the start-up call and the permission-result hook that 008's MainActivity
// makes. Headless no Essentials call asks Android for a permission, so no request waits for a result.
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
