/*
 * Gives managed code a handle on a Java object of the registered class. The runtime wraps existing
 * instances through the protected constructor, and the class adds no other members.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal {

	/// <summary>
	/// A parsed connection string, from which a connection is built.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/ConnectionInfo", DoNotGenerateAcw=true)]
	public class ConnectionInfo : global::Java.Lang.Object {
		/// <summary>
		/// Java class reference that the first read of class_ref fills in and later reads reuse.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/ConnectionInfo", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionInfo); }
		}

		protected ConnectionInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
