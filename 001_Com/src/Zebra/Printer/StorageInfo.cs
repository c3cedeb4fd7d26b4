/*
 * Wraps the Java StorageInfo class so that the storage list returned by the Link-OS printer
 * interface can hold typed elements.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// One drive of the printer's storage.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/StorageInfo", DoNotGenerateAcw=true)]
	public class StorageInfo : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/StorageInfo", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (StorageInfo); }
		}

		/// <summary>
		/// The runtime calls this constructor with the raw Java reference; no managed state is set
		/// up beyond what the base class keeps.
		/// </summary>
		protected StorageInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
