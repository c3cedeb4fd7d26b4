/*
 * Wraps the Java URL printer discoverer, whose one managed entry point is a static FindPrinters
 * that takes a URL string and a discovery handler and calls the Java method of the same name.
 */
using System;
using Android.Runtime;
using Java.IO;

namespace Zebra.Printer.Discovery
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer.discovery']/class[@name='UrlPrinterDiscoverer']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/UrlPrinterDiscoverer", DoNotGenerateAcw=true)]
	public class UrlPrinterDiscoverer : global::Java.Lang.Object
	{
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/UrlPrinterDiscoverer", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UrlPrinterDiscoverer); }
		}


		protected UrlPrinterDiscoverer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Zero until the first call; the static method ID is then looked up once and shared by
		/// every later call.
		/// </summary>
		static IntPtr id_findPrinters_Ljava_lang_String_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_;
		[global::Android.Runtime.Register ("findPrinters", "(Ljava/lang/String;Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;)V", "")]
		public static unsafe void FindPrinters (string url, global::Zebra.Printer.Discovery.IDiscoveryHandler discoveryHandler)
		{
			if (id_findPrinters_Ljava_lang_String_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_ == IntPtr.Zero)
				id_findPrinters_Ljava_lang_String_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_ = JNIEnv.GetStaticMethodID (class_ref, "findPrinters", "(Ljava/lang/String;Lcom/zebra/sdk/printer/discovery/DiscoveryHandler;)V");
			// Arguments go in Java signature order, URL first and handler second, the reverse of
			// the handler-first methods on the network discoverer; the string's local reference is
			// freed once the call returns.
			IntPtr native_url = JNIEnv.NewString (url);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_findPrinters_Ljava_lang_String_Lcom_zebra_sdk_printer_discovery_DiscoveryHandler_, new JValue (native_url), new JValue (discoveryHandler));
			JNIEnv.DeleteLocalRef (native_url);
			// Only the handler needs KeepAlive; the URL has already been passed as a Java string
			// and its reference released.
			global::System.GC.KeepAlive (discoveryHandler);
		}

	}
}
