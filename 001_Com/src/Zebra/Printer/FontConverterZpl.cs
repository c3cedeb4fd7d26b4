/*
 * Forwards six static font conversion calls on a bound Java class across JNI. Two of them return a
 * managed Stream that wraps the Java InputStream they produce, and four write their output into a
 * managed stream and return nothing. Every method resolves the class through class_ref and caches
 * its own method ID. It wraps managed streams as Java streams and copies strings into new Java
 * strings, then deletes each argument reference after the call. GC.KeepAlive keeps every managed
 * stream argument reachable until the Java side has finished with it.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FontConverterZpl']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/FontConverterZpl", DoNotGenerateAcw=true)]
	public class FontConverterZpl : global::Java.Lang.Object {

		/// <summary>
		/// Class reference stored by FindClass on first use; all six method lookups resolve against
		/// it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/FontConverterZpl", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the bound Java class of this wrapper.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FontConverterZpl); }
		}

		/// <summary>
		/// Protected rather than internal, so managed subclasses can wrap an existing Java object;
		/// the class declares no other constructor.
		/// </summary>
		protected FontConverterZpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID for getTteFontHeader, zero until the first call resolves it by name and
		/// signature.
		/// </summary>
		static IntPtr id_getTteFontHeader_Ljava_io_InputStream_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FontConverterZpl']/method[@name='getTteFontHeader' and count(parameter)=2 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String']]"
		[Register ("getTteFontHeader", "(Ljava/io/InputStream;Ljava/lang/String;)Ljava/io/InputStream;", "")]
		public static unsafe global::System.IO.Stream GetTteFontHeader (global::System.IO.Stream p0, string p1)
		{
			// The lookup runs only on the first call; later calls reuse the cached ID.
			if (id_getTteFontHeader_Ljava_io_InputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_getTteFontHeader_Ljava_io_InputStream_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getTteFontHeader", "(Ljava/io/InputStream;Ljava/lang/String;)Ljava/io/InputStream;");
			// Wraps the managed stream in an adapter so Java code can read it as an InputStream
			// through a new local reference.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Wraps the InputStream returned from Java as a managed Stream that takes over its
			// local reference, so only the two argument references are deleted below.
			global::System.IO.Stream __ret = global::Android.Runtime.InputStreamInvoker.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getTteFontHeader_Ljava_io_InputStream_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			// The argument handles are deleted only after the call, because Java reads through
			// them while it runs.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			// Keeps p0 reachable until this point, so it cannot be collected while Java is still
			// reading through the adapter that wraps it.
			global::System.GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Method ID for getTtfFontHeader, zero until first use.
		/// </summary>
		static IntPtr id_getTtfFontHeader_Ljava_io_InputStream_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FontConverterZpl']/method[@name='getTtfFontHeader' and count(parameter)=2 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String']]"
		[Register ("getTtfFontHeader", "(Ljava/io/InputStream;Ljava/lang/String;)Ljava/io/InputStream;", "")]
		public static unsafe global::System.IO.Stream GetTtfFontHeader (global::System.IO.Stream p0, string p1)
		{
			if (id_getTtfFontHeader_Ljava_io_InputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_getTtfFontHeader_Ljava_io_InputStream_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getTtfFontHeader", "(Ljava/io/InputStream;Ljava/lang/String;)Ljava/io/InputStream;");
			// Same argument handling as GetTteFontHeader: the input stream is adapted for Java and
			// the string is copied into a new Java string.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The managed Stream returned here owns the Java InputStream's local reference.
			global::System.IO.Stream __ret = global::Android.Runtime.InputStreamInvoker.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getTtfFontHeader_Ljava_io_InputStream_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			// p1 needs no KeepAlive because its text was already copied into a Java string by
			// NewString.
			global::System.GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Method ID for the overload that takes a stream as its first parameter; it is separate
		/// from the string overload because the two JNI signatures differ.
		/// </summary>
		static IntPtr id_saveAsTtePrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FontConverterZpl']/method[@name='saveAsTtePrinterFont' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.io.OutputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("saveAsTtePrinterFont", "(Ljava/io/InputStream;Ljava/io/OutputStream;Ljava/lang/String;)V", "")]
		public static unsafe void SaveAsTtePrinterFont (global::System.IO.Stream p0, global::System.IO.Stream p1, string p2)
		{
			if (id_saveAsTtePrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_saveAsTtePrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "saveAsTtePrinterFont", "(Ljava/io/InputStream;Ljava/io/OutputStream;Ljava/lang/String;)V");
			// The input is adapted as a Java InputStream and the output as a Java OutputStream, so
			// Java reads from p0 and writes into p1 during the single call below.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// Nothing is returned, so the output exists only as what the Java side writes into p1.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_saveAsTtePrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			// Both managed streams stay reachable until the Java call has returned, so neither is
			// collected while the Java side is still using it.
			global::System.GC.KeepAlive (p0);
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// Method ID for the overload whose first parameter is a string; it is cached separately
		/// because its signature differs from the stream overload's.
		/// </summary>
		static IntPtr id_saveAsTtePrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FontConverterZpl']/method[@name='saveAsTtePrinterFont' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.OutputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("saveAsTtePrinterFont", "(Ljava/lang/String;Ljava/io/OutputStream;Ljava/lang/String;)V", "")]
		public static unsafe void SaveAsTtePrinterFont (string p0, global::System.IO.Stream p1, string p2)
		{
			if (id_saveAsTtePrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_saveAsTtePrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "saveAsTtePrinterFont", "(Ljava/lang/String;Ljava/io/OutputStream;Ljava/lang/String;)V");
			// p0 is copied into a new Java string here and is not read as a stream.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_saveAsTtePrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			// Only p1 needs KeepAlive, since both strings were copied into Java strings before the
			// call.
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// Method ID for saveAsTtfPrinterFont with a stream as the first parameter, zero until
		/// first use.
		/// </summary>
		static IntPtr id_saveAsTtfPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FontConverterZpl']/method[@name='saveAsTtfPrinterFont' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.io.OutputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("saveAsTtfPrinterFont", "(Ljava/io/InputStream;Ljava/io/OutputStream;Ljava/lang/String;)V", "")]
		public static unsafe void SaveAsTtfPrinterFont (global::System.IO.Stream p0, global::System.IO.Stream p1, string p2)
		{
			if (id_saveAsTtfPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_saveAsTtfPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "saveAsTtfPrinterFont", "(Ljava/io/InputStream;Ljava/io/OutputStream;Ljava/lang/String;)V");
			// Same adapter steps as the stream overload of SaveAsTtePrinterFont: p0 becomes a Java
			// InputStream and p1 a Java OutputStream.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_saveAsTtfPrinterFont_Ljava_io_InputStream_Ljava_io_OutputStream_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			// All three argument references are released after the call returns; none of them is
			// owned by a wrapper.
			JNIEnv.DeleteLocalRef (native_p2);
			global::System.GC.KeepAlive (p0);
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// Method ID for saveAsTtfPrinterFont with a string as the first parameter, zero until
		/// first use.
		/// </summary>
		static IntPtr id_saveAsTtfPrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='FontConverterZpl']/method[@name='saveAsTtfPrinterFont' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.OutputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("saveAsTtfPrinterFont", "(Ljava/lang/String;Ljava/io/OutputStream;Ljava/lang/String;)V", "")]
		public static unsafe void SaveAsTtfPrinterFont (string p0, global::System.IO.Stream p1, string p2)
		{
			if (id_saveAsTtfPrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_ == IntPtr.Zero)
				id_saveAsTtfPrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "saveAsTtfPrinterFont", "(Ljava/lang/String;Ljava/io/OutputStream;Ljava/lang/String;)V");
			// The first argument is passed to Java as a string, which is the only difference from
			// the stream overload above.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_saveAsTtfPrinterFont_Ljava_lang_String_Ljava_io_OutputStream_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			// Keeps the output stream reachable until Java has finished writing through its
			// adapter.
			global::System.GC.KeepAlive (p1);
		}

	}
}
