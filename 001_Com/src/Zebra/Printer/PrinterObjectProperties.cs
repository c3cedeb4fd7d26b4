/*
 * Binds the Java PrinterObjectProperties class; it exposes no members of its own, only the handle
 * lookup and threshold overrides used by the other printer wrappers.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// The properties of one object stored on the printer.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/PrinterObjectProperties", DoNotGenerateAcw=true)]
	public class PrinterObjectProperties : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/PrinterObjectProperties", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterObjectProperties); }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java reference; transfer says whether the wrapper takes
		/// over the given JNI handle or leaves it alone.
		/// </summary>
		protected PrinterObjectProperties (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
