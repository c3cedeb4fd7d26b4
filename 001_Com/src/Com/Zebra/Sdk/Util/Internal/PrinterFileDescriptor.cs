/*
 * A managed wrapper around a Java object of the registered class, carrying the class reference,
 * the dispatch threshold and the constructor the runtime uses to wrap instances.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {

	/// <summary>
	/// A file to send to the printer.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/PrinterFileDescriptor", DoNotGenerateAcw=true)]
	public class PrinterFileDescriptor : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/util/internal/PrinterFileDescriptor", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let base-class calls tell a direct instance from a
		/// managed subclass and dispatch to match.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterFileDescriptor); }
		}

		protected PrinterFileDescriptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
