/*
 * Wraps a Java decoder that is built from a raw discovery packet and yields a
 * DiscoveredPrinterNetwork through DiscoveredPrinterNetworkAdvanced. The constructor hands the
 * packet bytes to Java, and the property reads the result back from the Java object. The property
 * is virtual. The handler named in its Register attribute lets Java calls to
 * getDiscoveredPrinterNetworkAdvanced reach a managed override through
 * n_GetDiscoveredPrinterNetworkAdvanced.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecoderAdvanced']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/internal/DiscoveryPacketDecoderAdvanced", DoNotGenerateAcw=true)]
	public class DiscoveryPacketDecoderAdvanced : global::Java.Lang.Object {

		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/DiscoveryPacketDecoderAdvanced", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DiscoveryPacketDecoderAdvanced); }
		}

		protected DiscoveryPacketDecoderAdvanced (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_arrayB;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecoderAdvanced']/constructor[@name='DiscoveryPacketDecoderAdvanced' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register (".ctor", "([B)V", "")]
		public unsafe DiscoveryPacketDecoderAdvanced (byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is non-zero here only if a Java object was attached already; in that case
			// nothing is created.
			if (Handle != IntPtr.Zero)
				return;

			// The packet bytes go into a new Java byte array; the Java constructor sees that
			// array, not p0.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Subclass path: the Java object is created for the managed runtime type by
				// signature, and p0 is refreshed from the Java array before the early return.
				if (GetType () != typeof (DiscoveryPacketDecoderAdvanced)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "([B)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "([B)V", __args);
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
					return;
				}

				if (id_ctor_arrayB == IntPtr.Zero)
					id_ctor_arrayB = JNIEnv.GetMethodID (class_ref, "<init>", "([B)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_arrayB, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_arrayB, __args);
				// Copies the Java array back into p0, so any change the constructor made to the
				// packet bytes is visible to the caller, then deletes the local array reference; a
				// null p0 skips both.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			} finally {
				// Keeps p0 reachable until the Java constructor and the copy-back are done, on
				// every exit path.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Callback delegate for Java-to-managed calls. It is created once by the handler method
		/// named in the Register attribute on the property getter, then reused.
		/// </summary>
		static Delegate cb_getDiscoveredPrinterNetworkAdvanced;
#pragma warning disable 0169
		static Delegate GetGetDiscoveredPrinterNetworkAdvancedHandler ()
		{
			if (cb_getDiscoveredPrinterNetworkAdvanced == null)
				cb_getDiscoveredPrinterNetworkAdvanced = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDiscoveredPrinterNetworkAdvanced);
			return cb_getDiscoveredPrinterNetworkAdvanced;
		}

		/// <summary>
		/// Called from Java. It finds the managed wrapper for the Java object without taking over
		/// the caller's reference, then reads the property, which may be overridden. The result
		/// goes back as a new local reference for Java to use.
		/// </summary>
		static IntPtr n_GetDiscoveredPrinterNetworkAdvanced (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveryPacketDecoderAdvanced __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveryPacketDecoderAdvanced> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DiscoveredPrinterNetworkAdvanced);
		}
#pragma warning restore 0169

		static IntPtr id_getDiscoveredPrinterNetworkAdvanced;
		public virtual unsafe global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork DiscoveredPrinterNetworkAdvanced {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecoderAdvanced']/method[@name='getDiscoveredPrinterNetworkAdvanced' and count(parameter)=0]"
			[Register ("getDiscoveredPrinterNetworkAdvanced", "()Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;", "GetGetDiscoveredPrinterNetworkAdvancedHandler")]
			get {
				if (id_getDiscoveredPrinterNetworkAdvanced == IntPtr.Zero)
					id_getDiscoveredPrinterNetworkAdvanced = JNIEnv.GetMethodID (class_ref, "getDiscoveredPrinterNetworkAdvanced", "()Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;");
				// When the instance is exactly this type, a normal virtual Java call is made. For
				// a subclass, a non-virtual call to this class's Java method is made instead, so a
				// managed override that calls base does not loop back into itself through the
				// callback. That method ID is looked up on each such call rather than cached.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork> (JNIEnv.CallObjectMethod  (Handle, id_getDiscoveredPrinterNetworkAdvanced), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDiscoveredPrinterNetworkAdvanced", "()Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;")), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
