/*
 * Exposes the Java class com/zebra/sdk/util/internal/FileUtilities to .NET through static JNI
 * wrappers. Each wrapper caches its Java method ID on first use, converts managed arguments
 * (strings to Java strings, a .NET Stream to a Java InputStream), calls the static Java method on
 * the cached class reference, and releases every local reference it created. String results are
 * copied into managed strings, and a path result comes back as a PrinterFilePath wrapper. The two
 * SendFileContentsInChunks overloads push a stream's contents to a connection, one of them also
 * taking a progress monitor and an int.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {

	/// <java-name>
	/// com/zebra/sdk/util/internal/FileUtilities
	/// </java-name>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/FileUtilities", DoNotGenerateAcw=true)]
	public class FileUtilities : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass resolves the Java class once and stores it in java_class_handle; later reads
		/// return the cached reference.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/FileUtilities", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FileUtilities); }
		}

		/// <summary>
		/// Used when a Java FileUtilities object already exists and only needs a managed wrapper.
		/// </summary>
		protected FileUtilities (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileUtilities']/constructor[@name='FileUtilities' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public FileUtilities () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java peer already exists, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java instance is created from the subclass type, so the
			// Java side gets the subclass's peer rather than a plain FileUtilities.
			if (GetType () != typeof (FileUtilities)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The constructor ID is resolved once; later instances reuse it.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_GetFileNameOnPrinter_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileUtilities']/method[@name='GetFileNameOnPrinter' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("GetFileNameOnPrinter", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetFileNameOnPrinter (string p0)
		{
			if (id_GetFileNameOnPrinter_Ljava_lang_String_ == IntPtr.Zero)
				id_GetFileNameOnPrinter_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "GetFileNameOnPrinter", "(Ljava/lang/String;)Ljava/lang/String;");
			// The Java string made here lives only until DeleteLocalRef after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_GetFileNameOnPrinter_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static IntPtr id_changeExtension_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileUtilities']/method[@name='changeExtension' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("changeExtension", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ChangeExtension (string p0, string p1)
		{
			if (id_changeExtension_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_changeExtension_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "changeExtension", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			// Each string argument gets its own local reference, and both are deleted only after
			// the result has been converted.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_changeExtension_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __rm;
		}

		static IntPtr id_parseDriveAndExtension_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileUtilities']/method[@name='parseDriveAndExtension' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("parseDriveAndExtension", "(Ljava/lang/String;)Lcom/zebra/sdk/util/internal/PrinterFilePath;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.Internal.PrinterFilePath ParseDriveAndExtension (string p0)
		{
			if (id_parseDriveAndExtension_Ljava_lang_String_ == IntPtr.Zero)
				id_parseDriveAndExtension_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "parseDriveAndExtension", "(Ljava/lang/String;)Lcom/zebra/sdk/util/internal/PrinterFilePath;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// GetObject returns a managed PrinterFilePath for the returned Java object and takes
			// ownership of the local reference through TransferLocalRef.
			global::Com.Zebra.Sdk.Util.Internal.PrinterFilePath __rm = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.Internal.PrinterFilePath> (JNIEnv.CallStaticObjectMethod  (class_ref, id_parseDriveAndExtension_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static IntPtr id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_device_ProgressMonitor_Ljava_io_InputStream_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileUtilities']/method[@name='sendFileContentsInChunks' and count(parameter)=4 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='com.zebra.sdk.device.ProgressMonitor'] and parameter[3][@type='java.io.InputStream'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("sendFileContentsInChunks", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/device/ProgressMonitor;Ljava/io/InputStream;I)V", "")]
		public static unsafe void SendFileContentsInChunks (global::Zebra.Communications.IConnection p0, global::Zebra.Device.IProgressMonitor p1, global::System.IO.Stream p2, int p3)
		{
			if (id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_device_ProgressMonitor_Ljava_io_InputStream_I == IntPtr.Zero)
				id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_device_ProgressMonitor_Ljava_io_InputStream_I = JNIEnv.GetStaticMethodID (class_ref, "sendFileContentsInChunks", "(Lcom/zebra/sdk/comm/Connection;Lcom/zebra/sdk/device/ProgressMonitor;Ljava/io/InputStream;I)V");
			// InputStreamAdapter wraps the .NET Stream so Java can read it as a
			// java.io.InputStream; the result is a local JNI reference owned by this method.
			IntPtr native_p2 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p2);
			// p0 and p1 go across as JValue Java references, while p2 goes across as the adapter
			// handle. Arguments follow the order of the Java signature: connection, monitor,
			// stream, int.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Lcom_zebra_sdk_device_ProgressMonitor_Ljava_io_InputStream_I, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3));
			// Only the adapter reference is deleted here, because it is the only local reference
			// this method created.
			JNIEnv.DeleteLocalRef (native_p2);
			// These calls keep the connection, monitor and stream wrappers reachable until the
			// Java call has finished, so none of them is collected while Java code is still
			// reading from them.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
		}

		static IntPtr id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Ljava_io_InputStream_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileUtilities']/method[@name='sendFileContentsInChunks' and count(parameter)=2 and parameter[1][@type='com.zebra.sdk.comm.Connection'] and parameter[2][@type='java.io.InputStream']]"
		[global::Android.Runtime.Register ("sendFileContentsInChunks", "(Lcom/zebra/sdk/comm/Connection;Ljava/io/InputStream;)V", "")]
		public static unsafe void SendFileContentsInChunks (global::Zebra.Communications.IConnection p0, global::System.IO.Stream p1)
		{
			if (id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Ljava_io_InputStream_ == IntPtr.Zero)
				id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Ljava_io_InputStream_ = JNIEnv.GetStaticMethodID (class_ref, "sendFileContentsInChunks", "(Lcom/zebra/sdk/comm/Connection;Ljava/io/InputStream;)V");
			// Same stream adapter as in the four-argument overload; this overload passes no
			// progress monitor and no int.
			IntPtr native_p1 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_sendFileContentsInChunks_Lcom_zebra_sdk_comm_Connection_Ljava_io_InputStream_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			// The stream stays reachable until after the Java call and the deletion of the adapter
			// reference.
			GC.KeepAlive (p1);
		}
	}
}
