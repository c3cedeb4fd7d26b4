/*
 * Exposes the Java enum PrinterFileType to .NET as a sealed wrapper over java.lang.Enum, with one
 * static property per Java constant. Each property looks up its JNI static field ID on first use
 * and stores it in a matching static IntPtr. It then reads or writes the Java static field through
 * class_ref, which in turn stores the Java class handle. GetUnwrappedType, ValueOf and Values call
 * the Java static methods of the same names, converting any string argument to a temporary Java
 * string. Every returned reference is handed over with TransferLocalRef, so wrapping the result
 * also releases the local JNI reference.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal {
	// Metadata.xml XPath enum reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileType']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/PrinterFileType", DoNotGenerateAcw=true)]
	public sealed class PrinterFileType : global::Java.Lang.Enum {
		/// <summary>
		/// Stored JNI field IDs, one for each of the ten constants below. IntPtr.Zero means the ID
		/// has not been looked up yet, and each property fills its own slot the first time its
		/// getter or setter runs.
		/// </summary>
		static IntPtr BMP_jfieldId;
		static IntPtr FIRMWARE_jfieldId;
		static IntPtr FONT_jfieldId;
		static IntPtr NRD_jfieldId;
		static IntPtr PAC_jfieldId;
		static IntPtr PCX_jfieldId;
		static IntPtr PRINTER_GRF_jfieldId;
		static IntPtr PRINTER_PNG_jfieldId;
		static IntPtr UNSUPPORTED_jfieldId;
		static IntPtr ZPL_jfieldId;

		/// <summary>
		/// The constant is read from Java through JNI on every access, never copied into .NET. Two
		/// reads of Bmp therefore return wrappers for the same Java object.
		/// </summary>
		[Register ("BMP")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Bmp {
			get {
				// Only the ID is stored and reused. The signature string must name this enum class
				// because the Java field is declared with that type, and the name string must be
				// the Java field name.
				if (BMP_jfieldId == IntPtr.Zero)
					BMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BMP", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				// GetStaticObjectField returns a fresh local reference to the Java constant, which
				// the next line hands over to the wrapper.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BMP_jfieldId);
				// TransferLocalRef passes ownership of the local reference to GetObject, which
				// releases it after finding or creating the managed PrinterFileType. Without this,
				// each read would leave a local reference behind.
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			// The setter shares the ID slot with the getter, so whichever accessor runs first
			// performs the lookup.
			set {
				if (BMP_jfieldId == IntPtr.Zero)
					BMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BMP", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				// ToLocalJniHandle yields a local reference to value's Java object just for this
				// call. The static field holds its own reference once set, so the local one is
				// deleted straight after.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, BMP_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Firmware and every constant after it repeat the Bmp pattern line for line. They differ
		/// only in the Java field name and the ID slot they use.
		/// </summary>
		[Register ("FIRMWARE")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Firmware {
			get {
				if (FIRMWARE_jfieldId == IntPtr.Zero)
					FIRMWARE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FIRMWARE", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FIRMWARE_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FIRMWARE_jfieldId == IntPtr.Zero)
					FIRMWARE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FIRMWARE", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FIRMWARE_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("FONT")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Font {
			get {
				if (FONT_jfieldId == IntPtr.Zero)
					FONT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FONT", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FONT_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FONT_jfieldId == IntPtr.Zero)
					FONT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FONT", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FONT_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("NRD")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Nrd {
			get {
				if (NRD_jfieldId == IntPtr.Zero)
					NRD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NRD", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NRD_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NRD_jfieldId == IntPtr.Zero)
					NRD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NRD", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NRD_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("PAC")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Pac {
			get {
				if (PAC_jfieldId == IntPtr.Zero)
					PAC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAC", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PAC_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PAC_jfieldId == IntPtr.Zero)
					PAC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAC", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PAC_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("PCX")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Pcx {
			get {
				if (PCX_jfieldId == IntPtr.Zero)
					PCX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PCX", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PCX_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PCX_jfieldId == IntPtr.Zero)
					PCX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PCX", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PCX_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// The Java name keeps its underscore in the Register attribute and in both
		/// GetStaticFieldID strings, while the C# name is PrinterGrf. The strings, not the property
		/// name, decide which Java field is read.
		/// </summary>
		[Register ("PRINTER_GRF")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType PrinterGrf {
			get {
				if (PRINTER_GRF_jfieldId == IntPtr.Zero)
					PRINTER_GRF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_GRF", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_GRF_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_GRF_jfieldId == IntPtr.Zero)
					PRINTER_GRF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_GRF", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PRINTER_GRF_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("PRINTER_PNG")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType PrinterPng {
			get {
				if (PRINTER_PNG_jfieldId == IntPtr.Zero)
					PRINTER_PNG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_PNG", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRINTER_PNG_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PRINTER_PNG_jfieldId == IntPtr.Zero)
					PRINTER_PNG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTER_PNG", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PRINTER_PNG_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("UNSUPPORTED")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Unsupported {
			get {
				if (UNSUPPORTED_jfieldId == IntPtr.Zero)
					UNSUPPORTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNSUPPORTED", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNSUPPORTED_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (UNSUPPORTED_jfieldId == IntPtr.Zero)
					UNSUPPORTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNSUPPORTED", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, UNSUPPORTED_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("ZPL")]
		public static Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType Zpl {
			get {
				if (ZPL_jfieldId == IntPtr.Zero)
					ZPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZPL_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZPL_jfieldId == IntPtr.Zero)
					ZPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ZPL_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Holds the Java class reference once class_ref has resolved it. `new` hides the base
		/// field, so this class stores its own class rather than java.lang.Enum's.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// FindClass resolves the class by its JNI name on the first call and stores it in
				// java_class_handle. Later calls return the stored handle, so all properties and
				// methods here share one lookup.
				return JNIEnv.FindClass ("com/zebra/sdk/util/fileConversion/internal/PrinterFileType", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base wrapper classes which Java class and
		/// managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterFileType); }
		}

		/// <summary>
		/// Wraps a Java reference that already exists, such as one returned by the getters or
		/// static methods; transfer says whether the wrapper now owns javaReference. The
		/// constructor is internal and the class is sealed, so it cannot be called from outside
		/// this assembly or subclassed.
		/// </summary>
		internal PrinterFileType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID for the Java static getUnwrappedType(String), resolved on the first call.
		/// </summary>
		static IntPtr id_getUnwrappedType_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileType']/method[@name='getUnwrappedType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getUnwrappedType", "(Ljava/lang/String;)Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType GetUnwrappedType (string p0)
		{
			if (id_getUnwrappedType_Ljava_lang_String_ == IntPtr.Zero)
				id_getUnwrappedType_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getUnwrappedType", "(Ljava/lang/String;)Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
			// NewString copies p0 into a new Java string held as a local reference. It is deleted
			// once the call has returned, since any reference the Java side kept is its own.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The result is wrapped with TransferLocalRef, so only the argument string needs
			// deleting explicitly below.
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getUnwrappedType_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Method ID for the Java enum's valueOf(String).
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
			// Java's enum valueOf matches constant names exactly, including case. "ZPL" yields the
			// Zpl constant, while "zpl" makes the Java call throw, and that exception surfaces as
			// a managed exception from CallStaticObjectMethod.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Method ID for the Java values() method, which takes no arguments.
		/// </summary>
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterFileType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/util/fileConversion/internal/PrinterFileType;");
			// values() returns a new Java array on each call. GetArray copies it into a managed
			// PrinterFileType[] and, through TransferLocalRef, releases the array reference. The
			// order follows the Java declaration order, which need not match the alphabetical
			// order of the properties above.
			return (global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterFileType));
		}

	}
}
