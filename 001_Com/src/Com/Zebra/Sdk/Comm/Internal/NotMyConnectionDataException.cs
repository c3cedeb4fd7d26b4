/*
 * Exposes a Java exception type to .NET as a Java.Lang.Exception subclass that is built from a
 * message string. The Java class reference and constructor ID are cached in static fields.
 * Construction turns the managed string into a Java string, creates the Java object through JNI,
 * and then frees that string reference.
 */
using System;
using Android.Runtime;
using Java.Lang;

namespace Com.Zebra.Sdk.Comm.Internal
{
	[global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/comm/internal/NotMyConnectionDataException", DoNotGenerateAcw=true)]
	public class NotMyConnectionDataException : global::Java.Lang.Exception {

		internal static IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/NotMyConnectionDataException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (NotMyConnectionDataException); }
		}

		/// <summary>
		/// Wraps an exception object that Java has already created, for example one caught while
		/// crossing the JNI boundary.
		/// </summary>
		protected NotMyConnectionDataException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_;
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe NotMyConnectionDataException (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips construction when a Java peer is already attached.
			if (Handle != IntPtr.Zero)
				return;

			// Converted once before the branch so that both creation paths pass the same Java
			// string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () != typeof (NotMyConnectionDataException)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", new JValue (native_p0));
			} else {
				// The constructor ID is looked up on first use and cached after that.
				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0));
			}
			// The Java object now holds its own reference to the message, so the local reference
			// can be released here.
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
