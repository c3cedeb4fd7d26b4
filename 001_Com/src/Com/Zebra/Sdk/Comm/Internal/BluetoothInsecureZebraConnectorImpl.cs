/*
 * Binds a Java connector that implements IZebraConnector: it is built from a string and a
 * ConnectionChannel, and Open asks the Java object for a socket, returned as an IZebraSocket
 * wrapper. The constructor turns the string into a Java local reference, creates the Java peer,
 * then releases that reference. Java calls to open on a managed subclass reach its override
 * through GetOpenHandler and n_Open. The class reference and method IDs are cached in static
 * fields on first use.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothInsecureZebraConnectorImpl']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/BluetoothInsecureZebraConnectorImpl", DoNotGenerateAcw=true)]
	public class BluetoothInsecureZebraConnectorImpl : global::Java.Lang.Object, global::Com.Zebra.Sdk.Comm.Internal.IZebraConnector {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/BluetoothInsecureZebraConnectorImpl", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothInsecureZebraConnectorImpl); }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer tells whether the
		/// wrapper takes over the reference.
		/// </summary>
		protected BluetoothInsecureZebraConnectorImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothInsecureZebraConnectorImpl']/constructor[@name='BluetoothInsecureZebraConnectorImpl' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.zebra.sdk.comm.ConnectionChannel']]"
		[Register (".ctor", "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V", "")]
		public unsafe BluetoothInsecureZebraConnectorImpl (string p0, global::Zebra.Communications.ConnectionChannel p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Created before the try so the finally block can always delete it, even if
			// construction throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A managed subclass is instantiated as its own registered Java type by signature;
				// the exact type uses the cached constructor ID.
				if (GetType () != typeof (BluetoothInsecureZebraConnectorImpl)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V", new JValue (native_p0), new JValue (p1)),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V", new JValue (native_p0), new JValue (p1));
					return;
				}

				if (id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_, new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_, new JValue (native_p0), new JValue (p1));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// p1 is a managed wrapper, so it is kept reachable until the Java constructor has
				// used its handle.
				global::System.GC.KeepAlive (p1);
			}
		}

		static Delegate cb_open;
#pragma warning disable 0169
		/// <summary>
		/// Builds the Java-to-managed delegate for open once and returns the same instance on later
		/// requests.
		/// </summary>
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Open);
			return cb_open;
		}

		static IntPtr n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Comm.Internal.BluetoothInsecureZebraConnectorImpl __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.BluetoothInsecureZebraConnectorImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed socket result is converted to a new local reference, which the Java
			// caller receives as the return value.
			return JNIEnv.ToLocalJniHandle (__this.Open ());
		}
#pragma warning restore 0169

		static IntPtr id_open;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothInsecureZebraConnectorImpl']/method[@name='open' and count(parameter)=0]"
		[Register ("open", "()Lcom/zebra/sdk/comm/internal/ZebraSocket;", "GetOpenHandler")]
		public unsafe virtual global::Com.Zebra.Sdk.Comm.Internal.IZebraSocket Open ()
		{
			if (id_open == IntPtr.Zero)
				id_open = JNIEnv.GetMethodID (class_ref, "open", "()Lcom/zebra/sdk/comm/internal/ZebraSocket;");
			try {

				// TransferLocalRef makes the returned wrapper own the Java result reference. For
				// managed subclasses, the nonvirtual branch calls this class's own Java open, so
				// an override that calls the base does not loop back into itself.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IZebraSocket> (JNIEnv.CallObjectMethod  (Handle, id_open), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IZebraSocket> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "open", "()Lcom/zebra/sdk/comm/internal/ZebraSocket;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
