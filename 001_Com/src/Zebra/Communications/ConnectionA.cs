/*
 * Abstract managed peer of the Java connection base class. Open, Close and IsConnected are virtual
 * calls into Java, and each chooses virtual or non-virtual JNI dispatch by comparing the runtime
 * type with ThresholdType. SimpleConnectionName is abstract and left to subclasses such as
 * BluetoothConnection. For each of the four members, a cached delegate lets Java call back into a
 * managed override through the handler named in its Register attribute.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// The base of the connections; opening, closing and the connected state go to the Java class.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/ConnectionA", DoNotGenerateAcw=true)]
	public abstract class ConnectionA : global::Java.Lang.Object, global::Zebra.Communications.IConnection {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/ConnectionA", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionA); }
		}

		/// <summary>
		/// Used by the subclasses' constructors, as in BluetoothConnection, which passes
		/// IntPtr.Zero here before it creates the Java object.
		/// </summary>
		protected ConnectionA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getSimpleConnectionName;
#pragma warning disable 0169
		static Delegate GetGetSimpleConnectionNameHandler ()
		{
			if (cb_getSimpleConnectionName == null)
				cb_getSimpleConnectionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSimpleConnectionName);
			return cb_getSimpleConnectionName;
		}

		static IntPtr n_GetSimpleConnectionName (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the reference with the JNI frame; the peer found is the managed
			// subclass instance.
			global::Zebra.Communications.ConnectionA __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString converts the managed result into a Java string, returned as a local
			// reference.
			return JNIEnv.NewString (__this.SimpleConnectionName);
		}
#pragma warning restore 0169

		public abstract string SimpleConnectionName {
			[global::Android.Runtime.Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")] get;
		}

		static Delegate cb_isConnected;
#pragma warning disable 0169
		static Delegate GetIsConnectedHandler ()
		{
			if (cb_isConnected == null)
				cb_isConnected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsConnected);
			return cb_isConnected;
		}

		static bool n_IsConnected (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.ConnectionA __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsConnected;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID taken from ConnectionA's Java class; it is valid on instances of any Java
		/// subclass, so one cached ID also serves BluetoothConnection.
		/// </summary>
		static IntPtr id_isConnected;
		public virtual unsafe bool IsConnected {
			[global::Android.Runtime.Register ("isConnected", "()Z", "GetIsConnectedHandler")]
			get {
				if (id_isConnected == IntPtr.Zero)
					id_isConnected = JNIEnv.GetMethodID (class_ref, "isConnected", "()Z");
				// For a BluetoothConnection, GetType() and ThresholdType are both
				// BluetoothConnection, so isConnected is called virtually with the cached ID. For
				// a managed class deriving from BluetoothConnection, GetType() differs, so the
				// call goes non-virtually to BluetoothConnection's Java isConnected and avoids a
				// loop back into a managed override.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_isConnected);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isConnected", "()Z"));
			}
		}

		static Delegate cb_close;
#pragma warning disable 0169
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Close);
			return cb_close;
		}

		/// <summary>
		/// Runs the managed Close when Java calls close on a managed subclass's Java object.
		/// </summary>
		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.ConnectionA __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Close ();
		}
#pragma warning restore 0169

		static IntPtr id_close;
		[global::Android.Runtime.Register ("close", "()V", "GetCloseHandler")]
		public virtual unsafe void Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
			// Same threshold test as IsConnected; the non-virtual branch looks up its method ID on
			// every call because ThresholdClass varies with the runtime type.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_close);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "close", "()V"));
		}

		static Delegate cb_open;
#pragma warning disable 0169
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Open);
			return cb_open;
		}

		static void n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Communications.ConnectionA __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Open ();
		}
#pragma warning restore 0169

		static IntPtr id_open;
		[global::Android.Runtime.Register ("open", "()V", "GetOpenHandler")]
		public virtual unsafe void Open ()
		{
			if (id_open == IntPtr.Zero)
				id_open = JNIEnv.GetMethodID (class_ref, "open", "()V");
			// A managed override that calls base.Open lands here and takes the non-virtual branch,
			// so Java runs its own open instead of calling the override again.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_open);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "open", "()V"));
		}
	}
}
