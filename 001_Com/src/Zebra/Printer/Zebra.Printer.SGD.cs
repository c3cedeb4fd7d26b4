/*
 * Exposes the static Java methods of the printer SGD class to C# by calling them through JNI. Each
 * wrapper looks up its Java method once, converts its .NET arguments to JNI references, calls the
 * static method, then frees the references it created. The class reference is resolved lazily
 * through class_ref, and every method ID lookup shares it. The four DO overloads, two GET and two
 * SET differ only in the Java signature they target; the overloads with two extra ints pass them
 * through unchanged as trailing int parameters. Results come back either as a returned Java string
 * or, for the stream DO overloads, written into the caller's stream.
 */
using System;

using Android.Runtime;

namespace Zebra.Printer {
	[Register ("com/zebra/sdk/printer/SGD", DoNotGenerateAcw=true)]
	public class SGD : global::Java.Lang.Object
	{
		/// <summary>
		/// Cached JNI reference to the Java class; it starts as IntPtr.Zero, the first FindClass
		/// call through class_ref fills it, and later calls reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass takes the field by ref so the lookup happens once; later reads return
				// the cached handle.
				return JNIEnv.FindClass ("com/zebra/sdk/printer/SGD", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
		/// binds, so the Java.Lang.Object base can tell an instance of this exact type from a
		/// subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SGD); }
		}

		/// <summary>
		/// Wraps an existing Java object reference; transfer tells the base whether this wrapper
		/// takes over that reference or leaves it with the caller. There is no public constructor,
		/// since every Java member bound here is static.
		/// </summary>
		protected SGD (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Each static id_ field holds one Java method ID, fetched on the first call and reused
		/// after that; IntPtr.Zero means it has not been looked up yet.
		/// </summary>
		static IntPtr id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_;
		/// <summary>
		/// The JNI signature here must match the one passed to GetStaticMethodID below character
		/// for character, or the lookup fails; the trailing V means the Java method returns
		/// nothing, so output reaches the caller only through responseData.
		/// </summary>
		[Register ("DO", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)V", "")]
		public static unsafe void DO (global::System.IO.Stream responseData, string setting, string value, global::Zebra.Communications.IConnection printerConnection)
		{
			if (id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "DO", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)V");
			// Wraps the .NET Stream as a Java OutputStream local reference, so whatever the Java
			// method writes lands in responseData.
			IntPtr native_responseData = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (responseData);
			IntPtr native_setting = JNIEnv.NewString (setting);
			IntPtr native_value = JNIEnv.NewString (value);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_, new JValue (native_responseData), new JValue (native_setting), new JValue (native_value), new JValue (printerConnection));
			// Local references are deleted only after the call returns, because the Java method
			// reads them during the call; the connection is not deleted because it was passed as
			// an existing Java object, not created in this method.
			JNIEnv.DeleteLocalRef (native_responseData);
			JNIEnv.DeleteLocalRef (native_setting);
			JNIEnv.DeleteLocalRef (native_value);
			// KeepAlive keeps the managed stream and connection reachable until the Java call has
			// finished, so the collector cannot finalize them and release their Java peers
			// mid-call.
			global::System.GC.KeepAlive (responseData);
			global::System.GC.KeepAlive (printerConnection);
		}

		/// <summary>
		/// Same as the four-argument DO, with two extra ints.
		/// </summary>
		static IntPtr id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II;
		/// <summary>
		/// The II at the end of the signature adds two Java int parameters; maxTimeoutForRead and
		/// timeToWaitForMoreData are passed in that order, with no range check or conversion here.
		/// </summary>
		[Register ("DO", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;II)V", "")]
		public static unsafe void DO (global::System.IO.Stream responseData, string setting, string value, global::Zebra.Communications.IConnection printerConnection, int maxTimeoutForRead, int timeToWaitForMoreData)
		{
			if (id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II == IntPtr.Zero)
				id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II = JNIEnv.GetStaticMethodID (class_ref, "DO", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;II)V");
			IntPtr native_responseData = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (responseData);
			IntPtr native_setting = JNIEnv.NewString (setting);
			IntPtr native_value = JNIEnv.NewString (value);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_DO_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II, new JValue (native_responseData), new JValue (native_setting), new JValue (native_value), new JValue (printerConnection), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData));
			JNIEnv.DeleteLocalRef (native_responseData);
			JNIEnv.DeleteLocalRef (native_setting);
			JNIEnv.DeleteLocalRef (native_value);
			global::System.GC.KeepAlive (responseData);
			global::System.GC.KeepAlive (printerConnection);
		}

		static IntPtr id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_;
		/// <summary>
		/// Returns Ljava/lang/String;, so the response comes back as the call's result instead of
		/// being written to a stream.
		/// </summary>
		[Register ("DO", "(Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)Ljava/lang/String;", "")]
		public static unsafe string DO (string setting, string value, global::Zebra.Communications.IConnection printerConnection)
		{
			if (id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "DO", "(Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)Ljava/lang/String;");
			IntPtr native_setting = JNIEnv.NewString (setting);
			IntPtr native_value = JNIEnv.NewString (value);
			// GetString with TransferLocalRef copies the returned Java string into a .NET string
			// and frees the returned local reference, so only the two argument references remain
			// to delete.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_, new JValue (native_setting), new JValue (native_value), new JValue (printerConnection)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_setting);
			JNIEnv.DeleteLocalRef (native_value);
			// Only printerConnection needs KeepAlive here, since the two strings were already
			// copied into Java local references before the call.
			global::System.GC.KeepAlive (printerConnection);
			return __ret;
		}

		static IntPtr id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II;
		[Register ("DO", "(Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;II)Ljava/lang/String;", "")]
		public static unsafe string DO (string setting, string value, global::Zebra.Communications.IConnection printerConnection, int maxTimeoutForRead, int timeToWaitForMoreData)
		{
			if (id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II == IntPtr.Zero)
				id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II = JNIEnv.GetStaticMethodID (class_ref, "DO", "(Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;II)Ljava/lang/String;");
			IntPtr native_setting = JNIEnv.NewString (setting);
			IntPtr native_value = JNIEnv.NewString (value);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_DO_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II, new JValue (native_setting), new JValue (native_value), new JValue (printerConnection), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_setting);
			JNIEnv.DeleteLocalRef (native_value);
			global::System.GC.KeepAlive (printerConnection);
			return __ret;
		}

		/// <summary>
		/// GET sends only the setting name and the connection, and returns the reply as a string.
		/// </summary>
		static IntPtr id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_;
		[Register ("GET", "(Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)Ljava/lang/String;", "")]
		public static unsafe string GET (string setting, global::Zebra.Communications.IConnection printerConnection)
		{
			if (id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "GET", "(Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)Ljava/lang/String;");
			IntPtr native_setting = JNIEnv.NewString (setting);
			// As in DO, GetString releases the local reference of the returned string.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_, new JValue (native_setting), new JValue (printerConnection)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_setting);
			global::System.GC.KeepAlive (printerConnection);
			return __ret;
		}

		static IntPtr id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II;
		[Register ("GET", "(Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;II)Ljava/lang/String;", "")]
		public static unsafe string GET (string setting, global::Zebra.Communications.IConnection printerConnection, int maxTimeoutForRead, int timeToWaitForMoreData)
		{
			if (id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II == IntPtr.Zero)
				id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II = JNIEnv.GetStaticMethodID (class_ref, "GET", "(Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;II)Ljava/lang/String;");
			IntPtr native_setting = JNIEnv.NewString (setting);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_GET_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_II, new JValue (native_setting), new JValue (printerConnection), new JValue (maxTimeoutForRead), new JValue (timeToWaitForMoreData)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_setting);
			global::System.GC.KeepAlive (printerConnection);
			return __ret;
		}

		/// <summary>
		/// This SET overload sends value as a Java int, so it needs no string conversion and frees
		/// only the setting reference.
		/// </summary>
		static IntPtr id_SET_Ljava_lang_String_ILcom_zebra_sdk_comm_Connection_;
		[Register ("SET", "(Ljava/lang/String;ILcom/zebra/sdk/comm/Connection;)V", "")]
		public static unsafe void SET (string setting, int value, global::Zebra.Communications.IConnection printerConnection)
		{
			if (id_SET_Ljava_lang_String_ILcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_SET_Ljava_lang_String_ILcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "SET", "(Ljava/lang/String;ILcom/zebra/sdk/comm/Connection;)V");
			IntPtr native_setting = JNIEnv.NewString (setting);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_SET_Ljava_lang_String_ILcom_zebra_sdk_comm_Connection_, new JValue (native_setting), new JValue (value), new JValue (printerConnection));
			JNIEnv.DeleteLocalRef (native_setting);
			global::System.GC.KeepAlive (printerConnection);
		}

		static IntPtr id_SET_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_;
		/// <summary>
		/// Shares the Java name SET with the int overload and differs only by Ljava/lang/String; in
		/// its signature, so each overload caches its own method ID.
		/// </summary>
		[Register ("SET", "(Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)V", "")]
		public static unsafe void SET (string setting, string value, global::Zebra.Communications.IConnection printerConnection)
		{
			if (id_SET_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ == IntPtr.Zero)
				id_SET_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_ = JNIEnv.GetStaticMethodID (class_ref, "SET", "(Ljava/lang/String;Ljava/lang/String;Lcom/zebra/sdk/comm/Connection;)V");
			IntPtr native_setting = JNIEnv.NewString (setting);
			IntPtr native_value = JNIEnv.NewString (value);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_SET_Ljava_lang_String_Ljava_lang_String_Lcom_zebra_sdk_comm_Connection_, new JValue (native_setting), new JValue (native_value), new JValue (printerConnection));
			JNIEnv.DeleteLocalRef (native_setting);
			JNIEnv.DeleteLocalRef (native_value);
			global::System.GC.KeepAlive (printerConnection);
		}
	}

}
