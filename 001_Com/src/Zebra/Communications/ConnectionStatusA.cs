/*
 * Abstract managed peer that inherits Open, Close, IsConnected and SimpleConnectionName from
 * ConnectionA and also declares IStatusConnection, which adds nothing to the IConnection members.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {

	/// <summary>
	/// The base of the connections to a printer's status channel.
	/// </summary>
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/ConnectionStatusA", DoNotGenerateAcw=true)]
	public abstract class ConnectionStatusA : global::Zebra.Communications.ConnectionA, global::Zebra.Communications.IStatusConnection {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/zebra/sdk/comm/ConnectionStatusA", ref java_class_handle); }
		}

		/// <summary>
		/// Because this override replaces ConnectionA's, a managed subclass of this type sends
		/// ConnectionA's calls non-virtually to this Java class's methods.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionStatusA); }
		}

		protected ConnectionStatusA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
