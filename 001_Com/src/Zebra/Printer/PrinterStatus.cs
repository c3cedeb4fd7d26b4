/*
 * Managed peer of the Java PrinterStatus class, carrying only its class lookup, its threshold
 * overrides and the handle constructor.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// The printer's current state, read from the printer.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/PrinterStatus", DoNotGenerateAcw=true)]
	public class PrinterStatus : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			// The lookup runs through JNIEnv.FindClass with java_class_handle passed by ref, so
			// the found class handle is kept there and reused.
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/PrinterStatus", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterStatus); }
		}

		protected PrinterStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
