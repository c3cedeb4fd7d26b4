/*
 * Binds the Java SettingsSetter class through a parameterless constructor and a static Process
 * call. The constructor creates the backing Java object. Process sends a string and a
 * string-to-string dictionary to Java and returns the Java map it gets back as a dictionary. Both
 * paths share the lazily resolved class_ref and cache their method IDs in static fields.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

namespace Zebra.Printer {

	[Register ("com/zebra/sdk/printer/SettingsSetter", DoNotGenerateAcw=true)]
	public class SettingsSetter : global::Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/SettingsSetter", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SettingsSetter); }
		}

		protected SettingsSetter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		[Register (".ctor", "()V", "")]
		public unsafe SettingsSetter ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists and this call only
			// attaches the managed peer, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the instance is created from the Java class registered for
			// that subclass type rather than from SettingsSetter itself.
			if (GetType () != typeof (SettingsSetter)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// StartCreateInstance allocates the object and FinishCreateInstance runs the
			// constructor; setting the handle in between links the managed peer before the Java
			// constructor runs.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_process_Ljava_lang_String_Ljava_util_Map_;
		[Register ("process", "(Ljava/lang/String;Ljava/util/Map;)Ljava/util/Map;", "")]
		public static unsafe global::System.Collections.Generic.IDictionary<string, string> Process (string p0, global::System.Collections.Generic.IDictionary<string, string> p1)
		{
			if (id_process_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_process_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "process", "(Ljava/lang/String;Ljava/util/Map;)Ljava/util/Map;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The dictionary becomes a Java Map local reference, which is deleted after the call;
			// the result is wrapped with TransferLocalRef, so the returned dictionary owns the map
			// that Process returns.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			global::System.Collections.Generic.IDictionary<string, string> __ret = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_process_Ljava_lang_String_Ljava_util_Map_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			global::System.GC.KeepAlive (p1);
			return __ret;
		}
	}

}
