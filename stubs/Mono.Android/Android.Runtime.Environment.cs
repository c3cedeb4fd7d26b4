// Stand-in for Mono.Android's Android.Runtime environment hooks: the unhandled-exception event, the
// resource id update and the Java cast. Headless: the main looper hands the exceptions its work throws
// to the event; resource ids are the constants compiled into the app; a cast of a managed peer is a
// managed cast.
using System;

namespace Android.Runtime
{
    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }

    public static partial class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>
        /// Hands an exception nothing caught to the subscribers; true when one of them handled it.
        /// </summary>
        internal static bool RaiseUnhandled(Exception exception)
        {
            var args = new RaiseThrowableEventArgs(exception);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }

    public static partial class ResourceIdManager
    {
        /// <summary>
        /// On Android this rewrites library resource ids to the app's; here the app's constants stand.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }

    public static partial class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return (TResult)instance;
        }
    }
}
