/*
 * Forwards two static helpers to a Java factory class. One builds a DiscoveredPrinterNetwork from
 * a raw byte array, and the other asks whether a DiscoveredPrinter counts as a Link-OS printer.
 * Both resolve the class through class_ref and cache their static method IDs on first use.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveredPrinterNetworkFactory']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/internal/DiscoveredPrinterNetworkFactory", DoNotGenerateAcw=true)]
	public class DiscoveredPrinterNetworkFactory : global::Java.Lang.Object {


		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/DiscoveredPrinterNetworkFactory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DiscoveredPrinterNetworkFactory); }
		}

		protected DiscoveredPrinterNetworkFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_getDiscoveredPrinterNetwork_arrayB;
		[global::Android.Runtime.Register ("getDiscoveredPrinterNetwork", "([B)Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;", "")]
		public static unsafe global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork GetDiscoveredPrinterNetwork (byte[] p0)
		{
			if (id_getDiscoveredPrinterNetwork_arrayB == IntPtr.Zero)
				id_getDiscoveredPrinterNetwork_arrayB = JNIEnv.GetStaticMethodID (class_ref, "getDiscoveredPrinterNetwork", "([B)Lcom/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork;");
			// NewArray copies the managed bytes into a fresh Java byte array, so the Java method
			// works on that copy rather than on p0 itself.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				var __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.DiscoveredPrinterNetwork> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getDiscoveredPrinterNetwork_arrayB, __args), JniHandleOwnership.TransferLocalRef);
				// After the call, the Java array's contents are copied back into p0, so any change
				// the Java method made to the bytes shows up in the caller's array. The local
				// array reference is deleted afterwards. With a null p0, both steps are skipped.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				return __ret;
			} finally {
				// Keeps the managed array reachable until the Java call and the copy-back are
				// done.
				GC.KeepAlive (p0);
			}
		}

		static IntPtr id_isLinkOsPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
		[global::Android.Runtime.Register ("isLinkOsPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)Z", "")]
		public static unsafe bool IsLinkOsPrinter (global::Zebra.Printer.Discovery.DiscoveredPrinter p0)
		{
			if (id_isLinkOsPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ == IntPtr.Zero)
				id_isLinkOsPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ = JNIEnv.GetStaticMethodID (class_ref, "isLinkOsPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)Z");
			try {
				JValue* __args = stackalloc JValue [1];
				// The JValue takes the Java handle of the p0 wrapper; the printer object itself is
				// passed by reference, not copied.
				__args [0] = new JValue (p0);
				bool __ret = JNIEnv.CallStaticBooleanMethod (class_ref, id_isLinkOsPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, __args);
				return __ret;
			} finally {
				// Stops p0 from being collected, and its Java reference released, while the Java
				// method may still be using the handle taken from it.
				GC.KeepAlive (p0);
			}
		}

	}
}
