/*
 * Managed peer of a Java object of the registered class, created when Java hands an instance over;
 * it exposes no members of its own.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer.Discovery {

	/// <summary>
	/// A printer found by a discovery.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/DiscoveredPrinter", DoNotGenerateAcw=true)]
	public class DiscoveredPrinter : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/DiscoveredPrinter", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DiscoveredPrinter); }
		}

		/// <summary>
		/// Binds the wrapper to an existing Java reference, and transfer decides whether the
		/// wrapper owns that reference.
		/// </summary>
		protected DiscoveredPrinter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
