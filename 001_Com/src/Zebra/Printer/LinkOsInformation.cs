/*
 * Managed wrapper for the Java LinkOsInformation class; DoNotGenerateAcw means no Android callable
 * wrapper is emitted, and instances are built around existing Java references through the
 * protected constructor.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// The Link-OS version a printer reports.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/LinkOsInformation", DoNotGenerateAcw=true)]
	public class LinkOsInformation : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass with the ref field looks the class up and keeps the handle in
		/// java_class_handle for later reads.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/LinkOsInformation", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LinkOsInformation); }
		}

		protected LinkOsInformation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
