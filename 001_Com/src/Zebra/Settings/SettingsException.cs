/*
 * Wraps the Java exception class com/zebra/sdk/settings/SettingsException so managed code can
 * create, throw and catch it. Both public constructors bind to the Java class through class_ref.
 * For a managed subclass they build the Java object by its type and signature. Otherwise they call
 * the cached Java constructor directly.
 */
using System;
using Android.Runtime;

namespace Zebra.Settings
{
    [global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/settings/SettingsException", DoNotGenerateAcw=true)]
	public class SettingsException : global::Java.Lang.Exception {
		/// <summary>
		/// Cached Java class handle, filled by the first class_ref lookup and reused afterwards.
		/// </summary>
		internal new static IntPtr java_class_handle;

		static IntPtr id_ctor;

		static IntPtr id_ctor_Ljava_lang_String_;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass("com/zebra/sdk/settings/SettingsException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SettingsException); }
		}

		/// <summary>
		/// Used when wrapping an existing Java object; transfer says whether the wrapper takes
		/// ownership of javaReference.
		/// </summary>
		protected SettingsException(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public SettingsException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already bound means the Java object exists, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass must be instantiated through its own type so its overrides reach
			// Java; only the exact type uses the cached constructor ID.
			if (GetType () != typeof (SettingsException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public SettingsException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Converted once and released on both construction paths, because the string's local
			// reference is only needed during the constructor call.
			IntPtr native_message = JNIEnv.NewString (message);
			if (GetType () != typeof (SettingsException)) {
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

#pragma warning restore 1591
