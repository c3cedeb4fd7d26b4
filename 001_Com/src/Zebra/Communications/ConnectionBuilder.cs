/*
 * Exposes two static Java methods of the Java ConnectionBuilder class to .NET: one registers a
 * connection class, the other turns a description string into an IConnection. Each wrapper
 * resolves its JNI method ID on first use and caches it in a static field. It then calls the Java
 * method on the class reference that class_ref looks up and caches.
 */
using System;
using Android.Runtime;

namespace Zebra.Communications {

	[global::Android.Runtime.Register ("com/zebra/sdk/comm/ConnectionBuilder", DoNotGenerateAcw=true)]
	public class ConnectionBuilder : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// FindClass caches the class reference in java_class_handle, so later reads reuse
				// it instead of searching again.
				return JNIEnv.FindClass ("com/zebra/sdk/comm/ConnectionBuilder", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return typeof (ConnectionBuilder);
			}
		}

		protected ConnectionBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}

		static IntPtr id_addConnectionType_Ljava_lang_Class_;

		[Register ("addConnectionType", "(Ljava/lang/Class;)V", "")]
				public static void AddConnectionType (Java.Lang.Class p0)
		{
			// The method ID is looked up once and then reused; zero means it has not been resolved
			// yet.
			if (id_addConnectionType_Ljava_lang_Class_ == IntPtr.Zero)
				id_addConnectionType_Ljava_lang_Class_ = JNIEnv.GetStaticMethodID (class_ref, "addConnectionType", "(Ljava/lang/Class;)V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_addConnectionType_Ljava_lang_Class_, new JValue (p0));
			// Keeps the wrapper of p0 alive until the Java call has returned, so its handle cannot
			// be released in the middle of the call.
			GC.KeepAlive (p0);
		}

		static IntPtr id_build_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.comm']/class[@name='ConnectionBuilder']/method[@name='build' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("build", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/Connection;", "")]
				public static global::Zebra.Communications.IConnection Build (string descriptionString)
		{
			if (id_build_Ljava_lang_String_ == IntPtr.Zero)
				id_build_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "build", "(Ljava/lang/String;)Lcom/zebra/sdk/comm/Connection;");
			IntPtr native_descriptionString = JNIEnv.NewString (descriptionString);
			// TransferLocalRef lets GetObject take over and release the local reference that the
			// call returns, so only the argument string is left for this method to free.
			global::Zebra.Communications.IConnection __ret = global::Java.Lang.Object.GetObject<global::Zebra.Communications.IConnection> (JNIEnv.CallStaticObjectMethod  (class_ref, id_build_Ljava_lang_String_, new JValue (native_descriptionString)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_descriptionString);
			return __ret;
		}

	}
}
