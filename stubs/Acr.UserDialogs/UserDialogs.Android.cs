// Stand-in for Acr.UserDialogs' Android start-up call, which 008's MainActivity makes. Headless the
// dialogs need no activity to show on.
using Android.App;

namespace Acr.UserDialogs
{
    public static partial class UserDialogs
    {
        public static void Init(Activity activity)
        {
        }
    }
}
