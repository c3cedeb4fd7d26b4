/*
 * Binds a Java class of CRC-16 and checksum helpers to C# through JNI. The type wraps a Java
 * object and is built the same way as XmlUtil, and each static method passes its arguments to the
 * static Java method of the same name. Each method looks up its ID once and caches it in the
 * static field beside it. Primitive arguments such as char, int and sbyte go straight into JValue.
 * Byte arrays and strings become Java local references that are released after the call, and byte
 * arrays are also copied back into the caller's array.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']"
	[global::Android.Runtime.Register("com/zebra/sdk/util/internal/ZCRC16", DoNotGenerateAcw=true)]
	public partial class ZCRC16 : global::Java.Lang.Object {


		/// <summary>
		/// This class's own cache for the Java class reference, filled on the first class_ref
		/// lookup.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("com/zebra/sdk/util/internal/ZCRC16", ref java_class_handle);
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (global::Com.Zebra.Sdk.Util.Internal.ZCRC16); }
		}

		protected ZCRC16 (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']/constructor[@name='ZCRC16' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public ZCRC16 () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the runtime has bound this object to a Java
			// instance, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass is created from its own Java peer type; SetHandle runs before
				// FinishCreateInstance so calls made during Java construction reach this object.
				if (GetType () != typeof (ZCRC16)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_addCrc16Byte_cpcl_CI;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']/method[@name='addCrc16Byte_cpcl' and count(parameter)=2 and parameter[1][@type='char'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("addCrc16Byte_cpcl", "(CI)C", "")]
		public static unsafe char AddCrc16Byte_cpcl (char p0, int p1)
		{
			// Java char and C# char are both 16-bit, so the value passes straight through JValue;
			// with only primitive arguments there are no local references to delete and no objects
			// to keep alive.
			if (id_addCrc16Byte_cpcl_CI == IntPtr.Zero)
				id_addCrc16Byte_cpcl_CI = JNIEnv.GetStaticMethodID (class_ref, "addCrc16Byte_cpcl", "(CI)C");
			char __ret = JNIEnv.CallStaticCharMethod  (class_ref, id_addCrc16Byte_cpcl_CI, new JValue (p0), new JValue (p1));
			return __ret;
		}

		static IntPtr id_addCrc16Byte_zpl_CI;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']/method[@name='addCrc16Byte_zpl' and count(parameter)=2 and parameter[1][@type='char'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("addCrc16Byte_zpl", "(CI)C", "")]
		public static unsafe char AddCrc16Byte_zpl (char p0, int p1)
		{
			// Same call shape as AddCrc16Byte_cpcl; only the Java method called is different.
			if (id_addCrc16Byte_zpl_CI == IntPtr.Zero)
				id_addCrc16Byte_zpl_CI = JNIEnv.GetStaticMethodID (class_ref, "addCrc16Byte_zpl", "(CI)C");
			char __ret = JNIEnv.CallStaticCharMethod  (class_ref, id_addCrc16Byte_zpl_CI, new JValue (p0), new JValue (p1));
			return __ret;
		}

		static IntPtr id_byte2int_B;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']/method[@name='byte2int' and count(parameter)=1 and parameter[1][@type='byte']]"
		[global::Android.Runtime.Register ("byte2int", "(B)I", "")]
		public static unsafe int Byte2int (sbyte p0)
		{
			// The parameter is sbyte because Java's byte is signed, from -128 to 127; a C# byte of
			// 200 has to be cast, and unchecked (sbyte)200 gives -56.
			if (id_byte2int_B == IntPtr.Zero)
				id_byte2int_B = JNIEnv.GetStaticMethodID (class_ref, "byte2int", "(B)I");
			int __ret = JNIEnv.CallStaticIntMethod  (class_ref, id_byte2int_B, new JValue (p0));
			return __ret;
		}

		static IntPtr id_getCRC16ForCisdfHeader_arrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']/method[@name='getCRC16ForCisdfHeader' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("getCRC16ForCisdfHeader", "([B)Ljava/lang/String;", "")]
		public static unsafe string GetCRC16ForCisdfHeader (byte[] p0)
		{
			if (id_getCRC16ForCisdfHeader_arrayB == IntPtr.Zero)
				id_getCRC16ForCisdfHeader_arrayB = JNIEnv.GetStaticMethodID (class_ref, "getCRC16ForCisdfHeader", "([B)Ljava/lang/String;");
			// NewArray makes a Java byte[] with the contents of p0 for the call.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getCRC16ForCisdfHeader_arrayB, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// After the call, CopyArray writes the Java array back into p0, so any change the Java
			// method made shows up in the caller's array; with a null p0 there is nothing to copy
			// into or delete.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_getCRC16ForZpl_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']/method[@name='getCRC16ForZpl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getCRC16ForZpl", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetCRC16ForZpl (string p0)
		{
			if (id_getCRC16ForZpl_Ljava_lang_String_ == IntPtr.Zero)
				id_getCRC16ForZpl_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getCRC16ForZpl", "(Ljava/lang/String;)Ljava/lang/String;");
			// A string goes in and a string comes out. The argument's local reference is deleted
			// after the call, and GetString releases the result's. No KeepAlive is needed because
			// no Java peer object is passed.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getCRC16ForZpl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_getWChecksum_arrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='ZCRC16']/method[@name='getWChecksum' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("getWChecksum", "([B)Ljava/lang/String;", "")]
		public static unsafe string GetWChecksum (byte[] p0)
		{
			if (id_getWChecksum_arrayB == IntPtr.Zero)
				id_getWChecksum_arrayB = JNIEnv.GetStaticMethodID (class_ref, "getWChecksum", "([B)Ljava/lang/String;");
			// Same array round trip as GetCRC16ForCisdfHeader: copy in, call, copy back into p0,
			// then delete the local reference.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getWChecksum_arrayB, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			GC.KeepAlive (p0);
			return __ret;
		}

	}
}
