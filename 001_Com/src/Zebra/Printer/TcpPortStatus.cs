/*
 * Typed wrapper for the Java TcpPortStatus class, the element type of the port status list on the
 * Link-OS printer interface.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {

	/// <summary>
	/// The state of one TCP port of the printer.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/TcpPortStatus", DoNotGenerateAcw=true)]
	public class TcpPortStatus : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/printer/TcpPortStatus", ref java_class_handle); }
		}

		/// <summary>
		/// Both threshold members point the base class at this exact Java class and managed type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TcpPortStatus); }
		}

		protected TcpPortStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
