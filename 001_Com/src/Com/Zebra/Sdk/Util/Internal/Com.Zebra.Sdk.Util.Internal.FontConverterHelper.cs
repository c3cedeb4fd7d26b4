/*
 * Forwards font-conversion helpers to static methods of a Java class over JNI and lets C# create
 * instances of that class. Managed System.IO.Stream arguments are wrapped as Java InputStream or
 * OutputStream peers. Primitive longs and chars go straight into JValues, and strings become new
 * Java strings that are freed right after each call. The Java class handle and each method ID are
 * cached in static fields the first time they are needed.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {
#pragma warning disable 1591

        /// <summary>
        /// Binds to the named Java class without producing a Java wrapper, so that class must be
        /// present at run time.
        /// </summary>
        [global::Android.Runtime.Register ("com/zebra/sdk/util/internal/FontConverterHelper", DoNotGenerateAcw=true)]
	public class FontConverterHelper : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/FontConverterHelper", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FontConverterHelper); }
		}

		protected FontConverterHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the Java no-argument constructor. It is filled the first time this exact
		/// type is constructed.
		/// </summary>
		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FontConverterHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			
			// A managed subclass gets its Java object from its own Java type, so its Java side
			// matches the managed type. The cached constructor ID below is used only for this
			// exact class.
			if (GetType () != typeof (FontConverterHelper)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id);
				return;
			}
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// StartCreateInstance allocates the Java object and FinishCreateInstance runs its
			// constructor once the handle is set. This way the managed wrapper is already bound
			// when the Java constructor runs.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_calculateStreamSize_Ljava_io_InputStream_;
		[global::Android.Runtime.Register ("calculateStreamSize", "(Ljava/io/InputStream;)J", "")]
		public static unsafe long CalculateStreamSize (global::System.IO.Stream p0)
		{
			if (id_calculateStreamSize_Ljava_io_InputStream_ == IntPtr.Zero)
				id_calculateStreamSize_Ljava_io_InputStream_ = JNIEnv.GetStaticMethodID (class_ref, "calculateStreamSize", "(Ljava/io/InputStream;)J");
			// InputStreamAdapter exposes p0 to Java as an InputStream. The long result is returned
			// as it comes back.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			long __ret = JNIEnv.CallStaticLongMethod  (class_ref, id_calculateStreamSize_Ljava_io_InputStream_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getFontHeader_Ljava_io_InputStream_Ljava_lang_String_C;
		[global::Android.Runtime.Register ("getFontHeader", "(Ljava/io/InputStream;Ljava/lang/String;C)Ljava/io/InputStream;", "")]
		public static unsafe global::System.IO.Stream GetFontHeader (global::System.IO.Stream p0, string p1, char p2)
		{
			if (id_getFontHeader_Ljava_io_InputStream_Ljava_lang_String_C == IntPtr.Zero)
				id_getFontHeader_Ljava_io_InputStream_Ljava_lang_String_C = JNIEnv.GetStaticMethodID (class_ref, "getFontHeader", "(Ljava/io/InputStream;Ljava/lang/String;C)Ljava/io/InputStream;");
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// InputStreamInvoker wraps the returned Java InputStream as a managed Stream and takes
			// over its local reference.
			global::System.IO.Stream __ret = global::Android.Runtime.InputStreamInvoker.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getFontHeader_Ljava_io_InputStream_Ljava_lang_String_C, new JValue (native_p0), new JValue (native_p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Overload that takes a long instead of a stream. The long and the char pass by value, so
		/// only the string needs a local reference.
		/// </summary>
		static IntPtr id_getFontHeader_JLjava_lang_String_C;
		[global::Android.Runtime.Register ("getFontHeader", "(JLjava/lang/String;C)Ljava/io/InputStream;", "")]
		public static unsafe global::System.IO.Stream GetFontHeader (long p0, string p1, char p2)
		{
			if (id_getFontHeader_JLjava_lang_String_C == IntPtr.Zero)
				id_getFontHeader_JLjava_lang_String_C = JNIEnv.GetStaticMethodID (class_ref, "getFontHeader", "(JLjava/lang/String;C)Ljava/io/InputStream;");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			global::System.IO.Stream __ret = global::Android.Runtime.InputStreamInvoker.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getFontHeader_JLjava_lang_String_C, new JValue (p0), new JValue (native_p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static IntPtr id_saveFontAsPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_;
		[global::Android.Runtime.Register ("saveFontAsPrinterFont", "(Ljava/io/InputStream;Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void SaveFontAsPrinterFont (global::System.IO.Stream p0, global::System.IO.Stream p1, string p2, string p3)
		{
			if (id_saveFontAsPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_saveFontAsPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "saveFontAsPrinterFont", "(Ljava/io/InputStream;Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;)V");
			// The input and output streams each get a Java peer. All four local references are
			// freed after the call, and both streams are kept alive until then.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JNIEnv.CallStaticVoidMethod (class_ref, id_saveFontAsPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}
#pragma warning restore 1591
}
