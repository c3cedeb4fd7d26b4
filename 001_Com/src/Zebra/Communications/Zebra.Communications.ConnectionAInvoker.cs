/*
 * Gives a concrete managed type for Java ConnectionA objects that have no more specific binding.
 * It answers SimpleConnectionName with a plain virtual Java call.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionA']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/ConnectionA", DoNotGenerateAcw=true)]
	internal class ConnectionAInvoker : global::Zebra.Communications.ConnectionA {
		/// <summary>
		/// The only constructor wraps an existing handle, so this type never creates Java objects
		/// itself.
		/// </summary>
		public ConnectionAInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionAInvoker); }
		}

		static IntPtr id_getSimpleConnectionName;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionA']/method[@name='getSimpleConnectionName' and count(parameter)=0]"
		public override unsafe string SimpleConnectionName {
			[global::Android.Runtime.Register ("getSimpleConnectionName", "()Ljava/lang/String;", "GetGetSimpleConnectionNameHandler")]
			get {
				// class_ref is inherited, because this type declares none of its own.
				if (id_getSimpleConnectionName == IntPtr.Zero)
					id_getSimpleConnectionName = JNIEnv.GetMethodID (class_ref, "getSimpleConnectionName", "()Ljava/lang/String;");
				// A virtual call dispatches to the Java object's real class, which implements the
				// method.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSimpleConnectionName), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
