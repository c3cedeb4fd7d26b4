/*
 * Wraps the Java PrinterLanguage class with only the JNI plumbing: a cached class handle and the
 * threshold members that Java.Lang.Object needs.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// The control language a printer speaks.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/PrinterLanguage", DoNotGenerateAcw=true)]
	public class PrinterLanguage : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/PrinterLanguage", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and managed type
		/// this wrapper stands for, so it can choose nonvirtual calls when the runtime type is
		/// exactly this one.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterLanguage); }
		}

		protected PrinterLanguage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
