/*
 * Asks the touched view's parent not to intercept touches during a gesture and lifts that request
 * on Up or Cancel. Returning false lets the view still handle the event itself.
 */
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
            if (e.ActionMasked == MotionEventActions.Up || e.ActionMasked == MotionEventActions.Cancel)
            {
                v.Parent?.RequestDisallowInterceptTouchEvent(false);
            }
            return false;
        }
    }
}
