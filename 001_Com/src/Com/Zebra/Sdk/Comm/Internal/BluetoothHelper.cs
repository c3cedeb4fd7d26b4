/*
 * Binds a Java helper class whose one bound method, FormatMacAddress, passes a string to the
 * static Java formatMacAddress and returns the Java string it gives back; a parameterless
 * constructor creates a Java instance.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothHelper']"
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/internal/BluetoothHelper", DoNotGenerateAcw=true)]
	public class BluetoothHelper : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		/// <summary>
		/// The class reference is found once and cached in java_class_handle for both the static
		/// call and the constructor.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/internal/BluetoothHelper", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BluetoothHelper); }
		}

		protected BluetoothHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothHelper']/constructor[@name='BluetoothHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BluetoothHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops if a Java peer already exists. Otherwise a managed subclass gets its own
			// registered Java type, while the exact type uses the cached no-argument constructor
			// ID.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (BluetoothHelper)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_formatMacAddress_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm.internal']/class[@name='BluetoothHelper']/method[@name='formatMacAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("formatMacAddress", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string FormatMacAddress (string p0)
		{
			if (id_formatMacAddress_Ljava_lang_String_ == IntPtr.Zero)
				id_formatMacAddress_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "formatMacAddress", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument becomes a Java string local reference. GetString with TransferLocalRef
			// copies the returned string and releases that result reference. The finally block
			// deletes the argument reference even if the Java call throws, so local references do
			// not pile up across repeated calls.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_formatMacAddress_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
