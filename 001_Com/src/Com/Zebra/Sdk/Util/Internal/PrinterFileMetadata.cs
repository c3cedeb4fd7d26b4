/*
 * Represents a Java object of the registered class on the managed side; instances come from Java,
 * for example as the results the stream metadata getters wrap in this type.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {

	/// <summary>
	/// What is known of a printer file.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/PrinterFileMetadata", DoNotGenerateAcw=true)]
	public class PrinterFileMetadata : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/util/internal/PrinterFileMetadata", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterFileMetadata); }
		}

		/// <summary>
		/// With TransferLocalRef, as the stream getters pass it, the wrapper takes over the
		/// incoming local reference and frees it.
		/// </summary>
		protected PrinterFileMetadata (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
