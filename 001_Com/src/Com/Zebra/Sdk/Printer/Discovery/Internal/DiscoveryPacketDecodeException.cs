/*
 * Lets managed code create a Java DiscoveryPacketDecodeException carrying a message string, and
 * wraps existing Java instances of it as managed exceptions.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecodeException']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/internal/DiscoveryPacketDecodeException", DoNotGenerateAcw=true)]
	public class DiscoveryPacketDecodeException : global::Java.Lang.Exception {


		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/DiscoveryPacketDecodeException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DiscoveryPacketDecodeException); }
		}

		protected DiscoveryPacketDecodeException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/class[@name='DiscoveryPacketDecodeException']/constructor[@name='DiscoveryPacketDecodeException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe DiscoveryPacketDecodeException (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor leaves Handle at zero, so a non-zero Handle means a Java object
			// is already attached; no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// A managed subclass needs a Java object of its own runtime type, so it is created
				// from GetType and the constructor signature instead of the cached ID for this
				// exact class.
				if (GetType () != typeof (DiscoveryPacketDecodeException)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", __args);
					return;
				}

				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
				// Construction takes two steps. StartCreateInstance allocates the object and
				// SetHandle adopts its local reference, then FinishCreateInstance runs the Java
				// constructor with the message.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
			} finally {
				// The temporary Java string is freed on every path, including the early return for
				// subclasses and an exception from the constructor.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
