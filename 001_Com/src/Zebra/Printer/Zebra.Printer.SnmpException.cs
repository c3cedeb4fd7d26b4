/*
 * Binds the Java SnmpException as a .NET exception type derived from Java.Lang.Exception. It can
 * be created from C# with a message string, or wrapped around an existing Java exception reference
 * through the protected constructor.
 */
using System;

using Android.Runtime;

namespace Zebra.Printer {

	[Register ("com/zebra/sdk/printer/SnmpException", DoNotGenerateAcw=true)]
	public class SnmpException : global::Java.Lang.Exception
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/SnmpException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SnmpException); }
		}

		protected SnmpException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_;
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe SnmpException (string p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java exception exists and only the managed
			// peer is being attached.
			if (Handle != IntPtr.Zero)
				return;

			// The message is converted once and passed to both StartCreateInstance and
			// FinishCreateInstance, so on each of the two return paths its local reference is
			// deleted only after FinishCreateInstance.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A managed subclass is created from its own registered Java class, using the same
			// (String) constructor signature.
			if (GetType () != typeof (SnmpException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_p0));
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
}
