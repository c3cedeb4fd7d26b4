/*
 * Starts the service of type T with an optional bundle copied into the intent's extras, and picks
 * the start call that fits the running Android version.
 */
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.OS;

namespace Android.Content
{
    [ExcludeFromCodeCoverage]
    public static class ContextExtensions
    {
        public static void StartForegroundServiceCompat<T>(this Context context, Bundle args = null) where T : Service
        {
            var intent = new Intent(context, typeof(T));
            if (args != null)
            {
                intent.PutExtras(args);
            }

            // From Android O on, StartForegroundService is used. Below that, StartService is the
            // only call there is.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                context.StartForegroundService(intent);
            }
            else
            {
                context.StartService(intent);
            }
        }
    }
}
