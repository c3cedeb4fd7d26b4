/*
 * Wraps a Java object of the registered class; beyond the class lookup, the dispatch threshold and
 * the wrapping constructor, it has no callable members.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {

	/// <summary>
	/// A path on the printer.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/PrinterFilePath", DoNotGenerateAcw=true)]
	public class PrinterFilePath : global::Java.Lang.Object {
		/// <summary>
		/// JNI class reference that JNIEnv.FindClass caches the first time class_ref is read.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/util/internal/PrinterFilePath", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterFilePath); }
		}

		protected PrinterFilePath (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
