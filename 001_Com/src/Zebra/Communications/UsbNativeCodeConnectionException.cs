/*
 * Exposes a Java exception class from the Zebra SDK as a .NET exception, so that both runtimes
 * share one object through a JNI handle. The string constructor builds the Java side of that
 * object. For a derived .NET type it creates the instance by runtime type; otherwise it uses the
 * cached class and constructor id. ThresholdClass and ThresholdType report this level's Java class
 * and .NET type to the binding base.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Zebra.Communications
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='UsbNativeCodeConnectionException']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/UsbNativeCodeConnectionException", DoNotGenerateAcw=true)]
	public class UsbNativeCodeConnectionException : global::Zebra.Communications.ConnectionException {

		/// <summary>
		/// Cached class handle that FindClass fills through the ref argument on first use, so later
		/// reads skip the lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/UsbNativeCodeConnectionException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UsbNativeCodeConnectionException); }
		}

		/// <summary>
		/// Used when wrapping an existing Java object; transfer says whether this wrapper takes
		/// over the reference.
		/// </summary>
		protected UsbNativeCodeConnectionException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='UsbNativeCodeConnectionException']/constructor[@name='UsbNativeCodeConnectionException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public UsbNativeCodeConnectionException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor already attached a Java object, creating a second one is
			// skipped.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_message = JNIEnv.NewString (message);
			// A derived .NET type must be created by its own runtime type so that the matching
			// Java peer is built.
			if (GetType () != typeof (UsbNativeCodeConnectionException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_message)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_message));
			} else {
				// The constructor id is static and shared by every instance, so it is looked up at
				// most once.
				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_message)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_message));
			}
			// The local reference to the message string is needed only for the constructor call,
			// so it is freed here.
			JNIEnv.DeleteLocalRef (native_message);
		}
	}
}
