/*
 * Lets managed code hold and pass a Java object of the registered class; it has no members beyond
 * the class lookup and the wrapping constructor.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Snmp.Internal {

	/// <summary>
	/// The settings used for SNMP requests.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/snmp/internal/SnmpPreferences", DoNotGenerateAcw=true)]
	public class SnmpPreferences : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/snmp/internal/SnmpPreferences", ref java_class_handle); }
		}

		/// <summary>
		/// Inherited member calls compare the runtime type with ThresholdType and use this class to
		/// choose between virtual and non-virtual Java dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SnmpPreferences); }
		}

		protected SnmpPreferences (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
