/*
 * Lets managed code hold Java DiscoveredPrinterNetwork objects as instances of the
 * DiscoveredPrinter wrapper type, adding only the Java class lookup and the constructor that wraps
 * an existing Java handle.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer.Discovery {

	/// <summary>
	/// A printer found on the network.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork", DoNotGenerateAcw=true)]
	public class DiscoveredPrinterNetwork : global::Zebra.Printer.Discovery.DiscoveredPrinter {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			// The ref overload resolves the class on first use and reuses java_class_handle
			// afterwards.
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/DiscoveredPrinterNetwork", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DiscoveredPrinterNetwork); }
		}

		protected DiscoveredPrinterNetwork (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
