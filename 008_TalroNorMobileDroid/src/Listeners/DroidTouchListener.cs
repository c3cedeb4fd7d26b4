using System.Diagnostics.CodeAnalysis;
using Android.Views;
using Java.Lang;

namespace TalroNor.Mobile.Droid.Listeners
{
    [ExcludeFromCodeCoverage]
    public class DroidTouchListener : Object, Android.Views.View.IOnTouchListener
    {
        public bool OnTouch(Android.Views.View v, MotionEvent e)
        {
            v.Parent?.RequestDisallowInterceptTouchEvent(true);
            if ((e.Action & MotionEventActions.Up) != 0 && (e.ActionMasked & MotionEventActions.Up) != 0)
            {
                v.Parent?.RequestDisallowInterceptTouchEvent(false);
            }
            return false;
        }
    }
}
