// Stand-in for Mono.Android's Java.Lang namespace: the managed peers of Java objects. Headless: a peer's
// handle is a number from Android.Runtime's counter; GetObject finds a peer again by its handle, or
// wraps a handle it has not seen in a new peer. toString and a throwable's message come from the Java
// side where it stands in (JavaVM).
// Throwable derives from System.Exception, as in Mono.Android, because the code throws and catches it.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public interface IObject : IJavaObject
    {
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    [Register("java/lang/Runnable", DoNotGenerateAcw = true)]
    public sealed partial class Runnable : Object, IRunnable
    {
        private readonly System.Action _handler;

        public Runnable(System.Action handler)
        {
            _handler = handler;
        }

        public void Run() => _handler();
    }

    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public partial class Object : IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers Members = new XAPeerMembers("java/lang/Object", typeof(Object));

        private IntPtr _handle;

        public Object()
        {
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => _handle;

        public JniObjectReference PeerReference => new JniObjectReference(_handle);

        public virtual JniPeerMembers JniPeerMembers => Members;

        protected virtual IntPtr ThresholdClass => Members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>
        /// The ownership argument is ignored here; in Mono.Android it decides whether the handed-in
        /// JNI reference is deleted once the peer holds its own global reference.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            JniHandles.Unregister(_handle);
            _handle = value;
            JniHandles.Register(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            return JniHandles.Peer(handle) as T ?? (T)JniHandles.CreatePeer(typeof(T), handle, transfer);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public void Dispose()
        {
            Dispose(true);
            JniHandles.Unregister(_handle);
            _handle = IntPtr.Zero;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString() => JavaVM.ToString(_handle) ?? base.ToString();
    }

    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public partial class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers Members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

        private IntPtr _handle;

        public Throwable()
        {
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
        }

        public Throwable(string message)
            : base(message)
        {
            // Only the managed base keeps the message: the Java instance is started from the
            // string constructor's signature with no argument passed, unlike Mono.Android, which
            // hands the message to the Java constructor.
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Ljava/lang/String;)V"), JniHandleOwnership.TransferLocalRef);
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => _handle;

        public override string Message => JavaVM.ThrowableMessage(_handle) ?? base.Message;

        public JniObjectReference PeerReference => new JniObjectReference(_handle);

        public virtual JniPeerMembers JniPeerMembers => Members;

        protected virtual IntPtr ThresholdClass => Members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => typeof(Throwable);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            JniHandles.Unregister(_handle);
            _handle = value;
            JniHandles.Register(value, this);
        }

        public void Dispose()
        {
            Dispose(true);
            JniHandles.Unregister(_handle);
            _handle = IntPtr.Zero;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public partial class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message)
            : base(message)
        {
        }

        public Exception(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }

    [Register("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
    public partial class IllegalArgumentException : Exception
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string message)
            : base(message)
        {
        }
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract partial class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }

    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed partial class Integer : Object
    {
        public Integer(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }

    [Register("java/lang/Class", DoNotGenerateAcw = true)]
    public sealed partial class Class : Object
    {
        public Class(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }
}
