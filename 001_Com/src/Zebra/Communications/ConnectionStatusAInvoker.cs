/*
 * Lets .NET code call a Java ConnectionStatusA object whose concrete managed type is unknown, by
 * overriding SimpleConnectionName with a JNI call on the wrapped handle.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

namespace Zebra.Communications {
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/ConnectionStatusA", DoNotGenerateAcw=true)]
	internal class ConnectionStatusAInvoker : global::Zebra.Communications.ConnectionStatusA {
		static IntPtr id_getSimpleConnectionName;

		public ConnectionStatusAInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionStatusAInvoker); }
		}

		public override unsafe string SimpleConnectionName {
			[Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")]
			get {
				if (id_getSimpleConnectionName == IntPtr.Zero)
					id_getSimpleConnectionName = JNIEnv.GetMethodID (class_ref, "getSimpleConnectionName", "()Ljava/lang/String;");
				// CallObjectMethod dispatches virtually, so a Java subclass's override runs;
				// GetString turns the result into a .NET string and releases the local reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSimpleConnectionName), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
