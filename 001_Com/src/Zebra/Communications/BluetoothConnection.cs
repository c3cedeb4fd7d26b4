/*
 * Creates and wraps a Java Bluetooth connection object from a MAC address string and exposes its
 * simple connection name; opening, closing and the connected state come from ConnectionA. The
 * constructor builds the Java instance in two JNI steps. SimpleConnectionName is both called into
 * Java and, through the cached handler, called back from Java for managed subclasses.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// A Bluetooth connection to the printer with the given MAC address.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/BluetoothConnection", DoNotGenerateAcw=true)]
	public class BluetoothConnection : global::Zebra.Communications.ConnectionA {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/BluetoothConnection", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothConnection); }
		}

		protected BluetoothConnection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public BluetoothConnection (string macAddress) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java instance is already bound to this object, so no
			// second instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// Local reference to a Java string holding the address; whichever constructor path
			// runs receives it, and it is freed afterwards.
			IntPtr native_macAddress = JNIEnv.NewString (macAddress);
			// A managed subclass needs a Java object of its own Java type so that calls from Java
			// reach its overrides. StartCreateInstance allocates that object, and SetHandle binds
			// it before FinishCreateInstance runs the Java constructor, so callbacks made during
			// construction find the managed object.
			if (GetType () != typeof (BluetoothConnection)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_macAddress)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_macAddress));
				JNIEnv.DeleteLocalRef (native_macAddress);
				return;
			}

			// For a direct BluetoothConnection, the constructor method ID is looked up once on the
			// registered class and cached.
			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_macAddress)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_macAddress));
			JNIEnv.DeleteLocalRef (native_macAddress);
		}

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
			global::Zebra.Communications.BluetoothConnection __this = global::Java.Lang.Object.GetObject<global::Zebra.Communications.BluetoothConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SimpleConnectionName);
		}
#pragma warning restore 0169

		static IntPtr id_getSimpleConnectionName;
		public override unsafe string SimpleConnectionName {
			[global::Android.Runtime.Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")]
			get {
				if (id_getSimpleConnectionName == IntPtr.Zero)
					id_getSimpleConnectionName = JNIEnv.GetMethodID (class_ref, "getSimpleConnectionName", "()Ljava/lang/String;");
				// A direct instance calls getSimpleConnectionName virtually. A managed subclass
				// calls it non-virtually on this class, which reaches the Java implementation
				// instead of dispatching back into a managed override. TransferLocalRef frees the
				// returned string reference after the conversion.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSimpleConnectionName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSimpleConnectionName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
