/*
 * Exposes the Java class com/zebra/sdk/util/internal/FileReader to .NET by forwarding each static
 * call across JNI. Every wrapper takes the same path: look up and cache the Java method ID on
 * first use, turn managed arguments into Java references, call the static Java method on the
 * cached class reference, then copy the returned Java array or string into a managed value and
 * release the temporary local references. The only shared state is the cached class handle and one
 * method-ID field per wrapper. Instances can be created, but none of the conversion wrappers needs
 * one.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {

	/// <java-name>
	/// com/zebra/sdk/util/internal/FileReader
	/// </java-name>
	[global::Android.Runtime.Register ("com/zebra/sdk/util/internal/FileReader", DoNotGenerateAcw=true)]
	public class FileReader : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI class reference; it stays IntPtr.Zero until class_ref is first read.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle by ref on the first read and returns the cached value
		/// afterwards, so every wrapper below resolves the Java class only once.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/FileReader", ref java_class_handle);
			}
		}

		/// <summary>
		/// Both overrides name FileReader itself. A managed subclass inherits them, so the base
		/// type still sees FileReader as the bound Java class and type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FileReader); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the base whether it takes
		/// ownership of javaReference or only borrows it.
		/// </summary>
		protected FileReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/constructor[@name='FileReader' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public FileReader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the object was created from an existing Java instance,
			// so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java instance of its own peer type, so creation goes
			// through GetType() and the "()V" signature instead of FileReader's own constructor
			// ID.
			if (GetType () != typeof (FileReader)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The no-argument constructor ID is looked up once and reused by later constructions.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Zero until the first ToByteArray(File) call resolves the static method ID; the other ID
		/// fields follow the same pattern.
		/// </summary>
		static IntPtr id_toByteArray_Ljava_io_File_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toByteArray' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
		[global::Android.Runtime.Register ("toByteArray", "(Ljava/io/File;)[B", "")]
		public static unsafe byte[] ToByteArray (global::Java.IO.File p0)
		{
			if (id_toByteArray_Ljava_io_File_ == IntPtr.Zero)
				id_toByteArray_Ljava_io_File_ = JNIEnv.GetStaticMethodID (class_ref, "toByteArray", "(Ljava/io/File;)[B");
			// The Java call returns a local reference to a byte[]; GetArray copies it into a new
			// managed byte[] and, through TransferLocalRef, releases that local reference.
			byte[] __rm = (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_toByteArray_Ljava_io_File_, new JValue (p0)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			// Keeps the managed File wrapper reachable until the Java call has returned, so its
			// Java handle cannot be collected while Java is still using it.
			GC.KeepAlive (p0);
			return __rm;
		}

		static IntPtr id_toByteArray_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toByteArray' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("toByteArray", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] ToByteArray (string p0)
		{
			if (id_toByteArray_Ljava_lang_String_ == IntPtr.Zero)
				id_toByteArray_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "toByteArray", "(Ljava/lang/String;)[B");
			// The managed string becomes a new Java string local reference, which is valid only
			// for the call that follows.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			byte[] __rm = (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_toByteArray_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			// The argument string is released only after GetArray has finished, because the Java
			// side may still use it while producing the result.
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static IntPtr id_toByteArray_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toByteArray' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("toByteArray", "(Ljava/lang/String;I)[B", "")]
		public static unsafe byte[] ToByteArray (string p0, int p1)
		{
			if (id_toByteArray_Ljava_lang_String_I == IntPtr.Zero)
				id_toByteArray_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "toByteArray", "(Ljava/lang/String;I)[B");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The int is passed through unchanged as a Java int; this wrapper does not check it.
			byte[] __rm = (byte[]) JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod  (class_ref, id_toByteArray_Ljava_lang_String_I, new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static IntPtr id_toString_Ljava_io_File_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toString' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
		[global::Android.Runtime.Register ("toString", "(Ljava/io/File;)Ljava/lang/String;", "")]
		public static unsafe string ToString (global::Java.IO.File p0)
		{
			if (id_toString_Ljava_io_File_ == IntPtr.Zero)
				id_toString_Ljava_io_File_ = JNIEnv.GetStaticMethodID (class_ref, "toString", "(Ljava/io/File;)Ljava/lang/String;");
			// GetString converts the returned Java string to a managed string and frees its local
			// reference. These static overloads take parameters, so they sit beside
			// object.ToString() and do not override it.
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_toString_Ljava_io_File_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __rm;
		}

		static IntPtr id_toString_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("toString", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ToString (string p0)
		{
			if (id_toString_Ljava_lang_String_ == IntPtr.Zero)
				id_toString_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "toString", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Same order as the byte[] overloads: create the Java argument string, call, convert
			// the result, then delete the argument reference.
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_toString_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static IntPtr id_toString_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("toString", "(Ljava/lang/String;I)Ljava/lang/String;", "")]
		public static unsafe string ToString (string p0, int p1)
		{
			if (id_toString_Ljava_lang_String_I == IntPtr.Zero)
				id_toString_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "toString", "(Ljava/lang/String;I)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_toString_Ljava_lang_String_I, new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static IntPtr id_toUtf8String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toUtf8String' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("toUtf8String", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ToUtf8String (string p0)
		{
			if (id_toUtf8String_Ljava_lang_String_ == IntPtr.Zero)
				id_toUtf8String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "toUtf8String", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Only the Java method name differs from ToString(string); argument and result
			// handling are identical.
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_toUtf8String_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		static IntPtr id_toUtf8String_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileReader']/method[@name='toUtf8String' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("toUtf8String", "(Ljava/lang/String;I)Ljava/lang/String;", "")]
		public static unsafe string ToUtf8String (string p0, int p1)
		{
			if (id_toUtf8String_Ljava_lang_String_I == IntPtr.Zero)
				id_toUtf8String_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "toUtf8String", "(Ljava/lang/String;I)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Here p1 goes across as a second JValue after the string reference, matching the
			// "(Ljava/lang/String;I)" signature order.
			string __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_toUtf8String_Ljava_lang_String_I, new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}
	}
}
