/*
 * Wraps a Java exception type for connection failures so it can be thrown and caught from .NET.
 * The public constructor creates the Java object with the message. It uses a cached constructor ID
 * when the exact type is built, or the subclass's own Java peer when a managed subclass is being
 * constructed.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {

	[global::Android.Runtime.Register ("com/zebra/sdk/comm/ConnectionException", DoNotGenerateAcw=true)]
	public class ConnectionException : global::Java.Lang.Exception {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/ConnectionException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return typeof (ConnectionException);
			}
		}

		protected ConnectionException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}

		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionException']/constructor[@name='ConnectionException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ConnectionException (string message)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base call left a handle in place, the Java object already exists and creating
			// another one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Both paths free this string after FinishCreateInstance has used it.
			IntPtr native_message = JNIEnv.NewString (message);
			// A managed subclass needs its own Java class to be instantiated, so the constructor
			// is found by signature on GetType() rather than with the cached ID for this class.
			if (GetType () != typeof (ConnectionException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_message)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_message));
				JNIEnv.DeleteLocalRef (native_message);
				return;
			}

			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_message)),
						JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_message));
			JNIEnv.DeleteLocalRef (native_message);
		}

	}
}
