/*
 * Wraps the Java exception com/zebra/sdk/weblink/ZebraWeblinkException so managed code can create
 * and throw it. Its constructors take either another Java exception as the cause or a message
 * string.
 */
using System;
using Android.Runtime;

namespace Zebra.Weblink {
	[global::Android.Runtime.Register ("com/zebra/sdk/weblink/ZebraWeblinkException", DoNotGenerateAcw=true)]
	public class ZebraWeblinkException : global::Java.Lang.Exception {


		/// <summary>
		/// Class reference cached on the first class_ref read and shared by both constructors and
		/// by ThresholdClass.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/weblink/ZebraWeblinkException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ZebraWeblinkException); }
		}

		protected ZebraWeblinkException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_Exception_;
		[Register (".ctor", "(Ljava/lang/Exception;)V", "")]
		public unsafe ZebraWeblinkException (global::Java.Lang.Exception e) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java exception already exists, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (e);

			// A managed subclass is created from its own mapped Java type. Handle is read through
			// Throwable, the base this wrapper derives from.
			if (((object) this).GetType () != typeof (ZebraWeblinkException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (((object) this).GetType (), "(Ljava/lang/Exception;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (((global::Java.Lang.Throwable) this).Handle, "(Ljava/lang/Exception;)V", __args);
				return;
			}

			if (id_ctor_Ljava_lang_Exception_ == IntPtr.Zero)
				id_ctor_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/Exception;)V");

			// SetHandle runs before FinishCreateInstance, so the managed peer is registered before
			// the Java constructor body runs.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_Exception_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_Exception_, __args);
		}

		static IntPtr id_ctor_Ljava_lang_String_;
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ZebraWeblinkException (string @string) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The message becomes a Java string before the try, and the finally deletes that local
			// reference after construction, even if construction throws.
			IntPtr native_string = JNIEnv.NewString (@string);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_string);

				if (((object) this).GetType () != typeof (ZebraWeblinkException)) {
					SetHandle (
							JNIEnv.StartCreateInstance (((object) this).GetType (), "(Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (((global::Java.Lang.Throwable) this).Handle, "(Ljava/lang/String;)V", __args);
					return;
				}

				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");

				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_string);
			}
		}

	}
}
