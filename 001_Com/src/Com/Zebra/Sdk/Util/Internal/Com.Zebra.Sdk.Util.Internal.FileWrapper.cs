/*
 * Exposes static helpers of a Java class to C# by forwarding each call over JNI. Every method
 * follows the same path: resolve the Java class and the method ID, turn managed arguments into JNI
 * local references, make the static call, turn the Java result back into a managed string, byte
 * array or bool, then delete the local references it made. The class handle and all method IDs
 * live in static fields shared by every caller and are filled on first use. Byte-array arguments
 * are copied back after the call, so any change the Java side makes to them reaches the caller's
 * array.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.Internal {
#pragma warning disable 1591

        /// <summary>
        /// Register binds this type to the named Java class. DoNotGenerateAcw means no Java wrapper
        /// is produced for it, so that Java class must already exist at run time.
        /// </summary>
        [global::Android.Runtime.Register ("com/zebra/sdk/util/internal/FileWrapper", DoNotGenerateAcw=true)]
	public class FileWrapper : global::Java.Lang.Object {
		/// <summary>
		/// Cache for the Java class reference. It is zero until class_ref first runs and is reused
		/// by every later call.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle by reference on first access and returns the cached
		/// handle afterwards, so the methods below do not look the class up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/internal/FileWrapper", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the base Java.Lang.Object which Java class this binding stands for. ThresholdType
		/// below gives the matching managed type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FileWrapper); }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value tells the base class whether
		/// it takes over the given reference or must make its own.
		/// </summary>
		protected FileWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID cache for createCisdfHeader, where zero means it has not been looked up yet.
		/// Each method and overload here keeps its own field, so their JNI signatures stay apart.
		/// </summary>
		static IntPtr id_createCisdfHeader_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_;
		[global::Android.Runtime.Register ("createCisdfHeader", "(Lcom/zebra/sdk/util/internal/PrinterFileDescriptor;)Ljava/lang/String;", "")]
		public static unsafe string CreateCisdfHeader (global::Com.Zebra.Sdk.Util.Internal.PrinterFileDescriptor p0)
		{
			// The method ID is looked up only on the first call. A JNI method ID stays valid while
			// its class is loaded, so later calls skip the lookup.
			if (id_createCisdfHeader_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_ == IntPtr.Zero)
				id_createCisdfHeader_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_ = JNIEnv.GetStaticMethodID (class_ref, "createCisdfHeader", "(Lcom/zebra/sdk/util/internal/PrinterFileDescriptor;)Ljava/lang/String;");
			// Gets a local JNI reference to the Java peer of p0 so it can be passed inside a
			// JValue.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			// TransferLocalRef lets GetString release the returned local reference after it has
			// read the Java string into a managed one.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_createCisdfHeader_Lcom_zebra_sdk_util_internal_PrinterFileDescriptor_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Local references take slots in a limited per-thread table, so the one made for the
			// argument is freed straight after the call.
			JNIEnv.DeleteLocalRef (native_p0);
			// Keeps p0 reachable until this point, so its Java peer cannot be collected while the
			// call is still using its handle.
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_decodeHZOData_Ljava_lang_String_;
		[global::Android.Runtime.Register ("decodeHZOData", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] DecodeHZOData (string p0)
		{
			if (id_decodeHZOData_Ljava_lang_String_ == IntPtr.Zero)
				id_decodeHZOData_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "decodeHZOData", "(Ljava/lang/String;)[B");
			// NewString copies the managed string into a new Java string. Its local reference is
			// deleted once the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// GetArray reads the returned Java byte[] into a new managed byte array and frees the
			// returned reference.
			byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_decodeHZOData_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_getCisdfTrailer;
		[global::Android.Runtime.Register ("getCisdfTrailer", "()[B", "")]
		public static unsafe byte[] GetCisdfTrailer ()
		{
			if (id_getCisdfTrailer == IntPtr.Zero)
				id_getCisdfTrailer = JNIEnv.GetStaticMethodID (class_ref, "getCisdfTrailer", "()[B");
			// This call takes no arguments, so there are no local references to free. The returned
			// Java array is copied into a new managed byte array.
			return (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_getCisdfTrailer), JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static IntPtr id_getFileName_Ljava_io_File_;
		[global::Android.Runtime.Register ("getFileName", "(Ljava/io/File;)Ljava/lang/String;", "")]
		public static unsafe string GetFileName (global::Java.IO.File p0)
		{
			if (id_getFileName_Ljava_io_File_ == IntPtr.Zero)
				id_getFileName_Ljava_io_File_ = JNIEnv.GetStaticMethodID (class_ref, "getFileName", "(Ljava/io/File;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getFileName_Ljava_io_File_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_isHzoExtension_Ljava_lang_String_;
		[global::Android.Runtime.Register ("isHzoExtension", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsHzoExtension (string p0)
		{
			if (id_isHzoExtension_Ljava_lang_String_ == IntPtr.Zero)
				id_isHzoExtension_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "isHzoExtension", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A primitive boolean result comes back directly, with no reference to release.
			bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_isHzoExtension_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_stripDzHeaderFromObjectData_Ljava_io_OutputStream_Ljava_lang_String_arrayB;
		[global::Android.Runtime.Register ("stripDzHeaderFromObjectData", "(Ljava/io/OutputStream;Ljava/lang/String;[B)V", "")]
		public static unsafe void StripDzHeaderFromObjectData (global::System.IO.Stream p0, string p1, byte[] p2)
		{
			if (id_stripDzHeaderFromObjectData_Ljava_io_OutputStream_Ljava_lang_String_arrayB == IntPtr.Zero)
				id_stripDzHeaderFromObjectData_Ljava_io_OutputStream_Ljava_lang_String_arrayB = JNIEnv.GetStaticMethodID (class_ref, "stripDzHeaderFromObjectData", "(Ljava/io/OutputStream;Ljava/lang/String;[B)V");
			// OutputStreamAdapter gives the managed Stream a Java OutputStream peer, so the Java
			// method receives p0 as an OutputStream.
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// NewArray copies p2 into a fresh Java byte[]. The Java method works on that copy, not
			// on p2 itself.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			JNIEnv.CallStaticVoidMethod (class_ref, id_stripDzHeaderFromObjectData_Ljava_io_OutputStream_Ljava_lang_String_arrayB, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			if (p2 != null) {
				// Copies the contents of the Java array back into p2, so any change the Java
				// method made to its bytes shows up in the caller's array.
				JNIEnv.CopyArray (native_p2, p2);
				JNIEnv.DeleteLocalRef (native_p2);
				GC.KeepAlive (p0);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Overload that takes no stream. It returns its result as a new byte array instead.
		/// </summary>
		static IntPtr id_stripDzHeaderFromObjectData_Ljava_lang_String_arrayB;
		[global::Android.Runtime.Register ("stripDzHeaderFromObjectData", "(Ljava/lang/String;[B)[B", "")]
		public static unsafe byte[] StripDzHeaderFromObjectData (string p0, byte[] p1)
		{
			if (id_stripDzHeaderFromObjectData_Ljava_lang_String_arrayB == IntPtr.Zero)
				id_stripDzHeaderFromObjectData_Ljava_lang_String_arrayB = JNIEnv.GetStaticMethodID (class_ref, "stripDzHeaderFromObjectData", "(Ljava/lang/String;[B)[B");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// The JValues go in the order string, then array, matching the signature
			// (Ljava/lang/String;[B)[B. Reordering them would hand Java arguments of the wrong
			// types.
			byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_stripDzHeaderFromObjectData_Ljava_lang_String_arrayB, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			JNIEnv.DeleteLocalRef (native_p0);
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			GC.KeepAlive (p1);
			return __ret;
		}

		static IntPtr id_stripOffCISDFWrapper_arrayB;
		[global::Android.Runtime.Register ("stripOffCISDFWrapper", "([B)[B", "")]
		public static unsafe byte[] StripOffCISDFWrapper (byte[] p0)
		{
			if (id_stripOffCISDFWrapper_arrayB == IntPtr.Zero)
				id_stripOffCISDFWrapper_arrayB = JNIEnv.GetStaticMethodID (class_ref, "stripOffCISDFWrapper", "([B)[B");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// The result is read before p0 is copied back, so the caller gets both the returned
			// array and any in-place change to p0.
			byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_stripOffCISDFWrapper_arrayB, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_unwrapHZOResult_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_;
		[global::Android.Runtime.Register ("unwrapHZOResult", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void UnwrapHZOResult (global::System.IO.Stream p0, string p1, string p2)
		{
			if (id_unwrapHZOResult_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_unwrapHZOResult_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "unwrapHZOResult", "(Ljava/io/OutputStream;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// p0 reaches Java as an OutputStream peer and the two strings as new Java strings. All
			// three local references are freed after the call.
			JNIEnv.CallStaticVoidMethod (class_ref, id_unwrapHZOResult_Ljava_io_OutputStream_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			GC.KeepAlive (p0);
		}

		static IntPtr id_wrapFile_arrayBLjava_lang_String_ZZ;
		/// <summary>
		/// Overload for in-memory data. p0 is copied into a Java byte[], while the two bools go
		/// straight into JValues as JNI booleans with no reference to free.
		/// </summary>
		[global::Android.Runtime.Register ("wrapFile", "([BLjava/lang/String;ZZ)Ljava/lang/String;", "")]
		public static unsafe string WrapFile (byte[] p0, string p1, bool p2, bool p3)
		{
			if (id_wrapFile_arrayBLjava_lang_String_ZZ == IntPtr.Zero)
				id_wrapFile_arrayBLjava_lang_String_ZZ = JNIEnv.GetStaticMethodID (class_ref, "wrapFile", "([BLjava/lang/String;ZZ)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_wrapFile_arrayBLjava_lang_String_ZZ, new JValue (native_p0), new JValue (native_p1), new JValue (p2), new JValue (p3)), JniHandleOwnership.TransferLocalRef);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Same Java method name as the byte-array overload but a different signature, so it keeps
		/// a separate ID cache.
		/// </summary>
		static IntPtr id_wrapFile_Ljava_io_File_Ljava_lang_String_ZZ;
		[global::Android.Runtime.Register ("wrapFile", "(Ljava/io/File;Ljava/lang/String;ZZ)Ljava/lang/String;", "")]
		public static unsafe string WrapFile (global::Java.IO.File p0, string p1, bool p2, bool p3)
		{
			if (id_wrapFile_Ljava_io_File_Ljava_lang_String_ZZ == IntPtr.Zero)
				id_wrapFile_Ljava_io_File_Ljava_lang_String_ZZ = JNIEnv.GetStaticMethodID (class_ref, "wrapFile", "(Ljava/io/File;Ljava/lang/String;ZZ)Ljava/lang/String;");
			// The File argument is passed as a reference to its existing Java object rather than
			// copied.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_wrapFile_Ljava_io_File_Ljava_lang_String_ZZ, new JValue (native_p0), new JValue (native_p1), new JValue (p2), new JValue (p3)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_wrapFileWithCisdfHeader_arrayBLjava_lang_String_;
		[global::Android.Runtime.Register ("wrapFileWithCisdfHeader", "([BLjava/lang/String;)[B", "")]
		public static unsafe byte[] WrapFileWithCisdfHeader (byte[] p0, string p1)
		{
			if (id_wrapFileWithCisdfHeader_arrayBLjava_lang_String_ == IntPtr.Zero)
				id_wrapFileWithCisdfHeader_arrayBLjava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "wrapFileWithCisdfHeader", "([BLjava/lang/String;)[B");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Returns a new managed array built from the Java result. p0 itself is refreshed from
			// the Java copy after the call.
			byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_wrapFileWithCisdfHeader_arrayBLjava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef, typeof (byte));
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			return __ret;
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileWrapper']/field[@name='CPCL_CRC16_FILE_HEADER_FOR_FLASH']"
		[Register ("CPCL_CRC16_FILE_HEADER_FOR_FLASH")]
		public const string CpclCrc16FileHeaderForFlash = (string) "! CISDFCRC16";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileWrapper']/field[@name='CPCL_CRC16_FILE_HEADER_FOR_RAM']"
		[Register ("CPCL_CRC16_FILE_HEADER_FOR_RAM")]
		public const string CpclCrc16FileHeaderForRam = (string) "! CISDFRCRC16";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileWrapper']/field[@name='SIZE_OF_DZ_HEADER']"
		[Register ("SIZE_OF_DZ_HEADER")]
		public const int SizeOfDzHeader = (int) 16;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.internal']/class[@name='FileWrapper']/field[@name='SIZE_OF_LINKOS_DZ_HEADER']"
		[Register ("SIZE_OF_LINKOS_DZ_HEADER")]
		public const int SizeOfLinkosDzHeader = (int) 24;
	}
#pragma warning restore 1591
}
