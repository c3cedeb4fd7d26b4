/*
 * Managed peer for a Java object of the registered class. Because no public constructor is
 * declared, it can only be made through the runtime's wrapping constructor.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Snmp.Internal {

	/// <summary>
	/// The base of the SNMP version 1 requests.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/snmp/internal/SnmpV1", DoNotGenerateAcw=true)]
	public class SnmpV1 : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference once it has been looked up, so later reads of class_ref
		/// skip the lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/snmp/internal/SnmpV1", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SnmpV1); }
		}

		protected SnmpV1 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
