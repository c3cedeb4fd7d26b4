/*
 * Wraps a Java connector that is built from a string and a connection channel, and whose open call
 * returns a socket wrapper. The constructor turns the string into a JNI local reference, creates
 * the Java peer with both arguments, and then releases the string reference. Open calls into Java.
 * GetOpenHandler and n_Open are the route by which a Java call to open reaches an override on a
 * managed subclass.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/BluetoothZebraConnectorImpl", DoNotGenerateAcw=true)]
	public class BluetoothZebraConnectorImpl : global::Java.Lang.Object, global::Com.Zebra.Sdk.Comm.Internal.IZebraConnector {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass (@"com/zebra/sdk/comm/internal/BluetoothZebraConnectorImpl", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothZebraConnectorImpl); }
		}

		protected BluetoothZebraConnectorImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V", "")]
		public unsafe BluetoothZebraConnectorImpl (string p0, global::Zebra.Communications.ConnectionChannel p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// This local reference is deleted in the finally block, so it is released even when
			// creating the instance throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The arguments live on the stack only for the span of this constructor, and their
				// order must match the signature string: string first, then channel.
				JValue *__args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				if (GetType () != typeof (BluetoothZebraConnectorImpl)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V", __args);
					return;
				}

				if (id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/zebra/sdk/comm/ConnectionChannel;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_ConnectionChannel_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
			// Keeps p1 reachable until the JNI calls that read its handle have finished.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Stored in a static field so the delegate is built once and stays referenced while native
		/// code may call it.
		/// </summary>
		static Delegate cb_open;
#pragma warning disable 0169
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Open);
			return cb_open;
		}

		/// <summary>
		/// Looks up the managed wrapper for the Java receiver without taking ownership of the
		/// handle, runs the managed Open, and hands the result back as a new local JNI handle.
		/// </summary>
		static IntPtr n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Comm.Internal.BluetoothZebraConnectorImpl __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.BluetoothZebraConnectorImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Open ());
		}
#pragma warning restore 0169

		static IntPtr id_open;
		[global::Android.Runtime.Register ("open", "()Lcom/zebra/sdk/comm/internal/ZebraSocket;", "GetOpenHandler")]
		public virtual unsafe global::Com.Zebra.Sdk.Comm.Internal.IZebraSocket Open ()
		{
			if (id_open == IntPtr.Zero)
				id_open = JNIEnv.GetMethodID (class_ref, "open", "()Lcom/zebra/sdk/comm/internal/ZebraSocket;");
			// When the runtime type is exactly this class, a virtual Java call is enough. For a
			// managed subclass, a nonvirtual call on ThresholdClass runs the Java base method
			// directly, so it does not loop back through n_Open into the managed override.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IZebraSocket> (JNIEnv.CallObjectMethod  (Handle, id_open), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Internal.IZebraSocket> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "open", "()Lcom/zebra/sdk/comm/internal/ZebraSocket;")), JniHandleOwnership.TransferLocalRef);
		}
	}
}
