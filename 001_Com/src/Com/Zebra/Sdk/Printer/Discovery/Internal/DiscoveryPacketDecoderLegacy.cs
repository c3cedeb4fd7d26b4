/*
 * Works like DiscoveryPacketDecoderAdvanced, but its virtual property is named
 * DiscoveredPrinterNetwork. The constructor passes packet bytes to a Java decoder, and the
 * property returns the network object the Java side produces. Java calls to
 * getDiscoveredPrinterNetwork on an instance backed by a managed subclass are routed to the
 * managed property via GetGetDiscoveredPrinterNetworkHandler and n_GetDiscoveredPrinterNetwork.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecoderLegacy']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/internal/DiscoveryPacketDecoderLegacy", DoNotGenerateAcw=true)]
	public class DiscoveryPacketDecoderLegacy : global::Java.Lang.Object {

		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/DiscoveryPacketDecoderLegacy", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DiscoveryPacketDecoderLegacy); }
		}

		/// <summary>
		/// Used to wrap a Java decoder that already exists; transfer decides whether this wrapper
		/// takes over that reference.
		/// </summary>
		protected DiscoveryPacketDecoderLegacy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_arrayB;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecoderLegacy']/constructor[@name='DiscoveryPacketDecoderLegacy' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register (".ctor", "([B)V", "")]
		public unsafe DiscoveryPacketDecoderLegacy (byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached, so the constructor does
			// nothing more.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// GetType differs from this class when a managed subclass is constructed. The Java
				// peer is then made for that subclass by signature, and the cached constructor ID
				// below is not used.
				if (GetType () != typeof (DiscoveryPacketDecoderLegacy)) {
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

				// Constructor ID for the exact-type path, looked up the first time this class
				// itself is constructed.
				if (id_ctor_arrayB == IntPtr.Zero)
					id_ctor_arrayB = JNIEnv.GetMethodID (class_ref, "<init>", "([B)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_arrayB, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_arrayB, __args);
				// Copy-back: p0 receives the current contents of the Java array, then the local
				// reference is deleted; a null p0 skips both.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			} finally {
				// Keeps the managed array reachable for the whole constructor, including the
				// subclass early return.
				GC.KeepAlive (p0);
			}
		}

		static Delegate cb_getDiscoveredPrinterNetwork;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on the getter below; it builds the callback
		/// delegate once and returns the cached one afterwards.
		/// </summary>
		static Delegate GetGetDiscoveredPrinterNetworkHandler ()
		{
			if (cb_getDiscoveredPrinterNetwork == null)
				cb_getDiscoveredPrinterNetwork = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDiscoveredPrinterNetwork);
			return cb_getDiscoveredPrinterNetwork;
		}

		static IntPtr n_GetDiscoveredPrinterNetwork (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the Java caller, so the
			// wrapper must not delete it; the property value then goes back to Java as a fresh
			// local reference.
			global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveryPacketDecoderLegacy __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveryPacketDecoderLegacy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DiscoveredPrinterNetwork);
		}
#pragma warning restore 0169

		static IntPtr id_getDiscoveredPrinterNetwork;
		public virtual unsafe global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork DiscoveredPrinterNetwork {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecoderLegacy']/method[@name='getDiscoveredPrinterNetwork' and count(parameter)=0]"
			[Register ("getDiscoveredPrinterNetwork", "()Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;", "GetGetDiscoveredPrinterNetworkHandler")]
			get {
				if (id_getDiscoveredPrinterNetwork == IntPtr.Zero)
					id_getDiscoveredPrinterNetwork = JNIEnv.GetMethodID (class_ref, "getDiscoveredPrinterNetwork", "()Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;");
				// Exact type: virtual call through the cached ID. Subclass: non-virtual call
				// against ThresholdClass, so a base call from an override runs the Java code
				// instead of re-entering the override.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork> (JNIEnv.CallObjectMethod  (Handle, id_getDiscoveredPrinterNetwork), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDiscoveredPrinterNetwork", "()Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;")), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
