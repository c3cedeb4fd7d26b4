/*
 * Lets C# check an IP address string by calling a static Java method over JNI, and lets C# create
 * instances of that Java class.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {
#pragma warning disable 1591

        [global::Android.Runtime.Register ("com/zebra/sdk/util/internal/IPAddressUtil", DoNotGenerateAcw=true)]
	public class IPAddressUtil : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/IPAddressUtil", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPAddressUtil); }
		}

		protected IPAddressUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe IPAddressUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			
			// A managed subclass builds its Java object from its own type. Only this exact class
			// uses the cached no-argument constructor ID.
			if (GetType () != typeof (IPAddressUtil)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id);
				return;
			}
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_ipAddressIsValid_Ljava_lang_String_;
		[global::Android.Runtime.Register ("ipAddressIsValid", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IpAddressIsValid (string p0)
		{
			// The method ID is looked up once and kept in a static field for later calls.
			if (id_ipAddressIsValid_Ljava_lang_String_ == IntPtr.Zero)
				id_ipAddressIsValid_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "ipAddressIsValid", "(Ljava/lang/String;)Z");
			// The address is copied into a new Java string. Its local reference is deleted after
			// the boolean result comes back.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_ipAddressIsValid_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

	}
#pragma warning restore 1591
}
