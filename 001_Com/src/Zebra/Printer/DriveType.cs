/*
 * Exposes the five constants of a bound Java enum class, plus its valueOf and values methods, as
 * managed static members that forward each access across JNI. Every member first resolves the Java
 * class through class_ref. It then looks up a field or method ID once and caches it in a static
 * IntPtr of its own. Finally it calls into Java and wraps the returned local reference in a
 * managed object that takes ownership of it, while any handle the code creates for an argument is
 * deleted after the call returns.
 */
using System;
using Android.Runtime;

namespace Zebra.Printer {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/DriveType", DoNotGenerateAcw=true)]
	public sealed class DriveType : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']/field[@name='FLASH']"
		[Register ("FLASH")]
		public static global::Zebra.Printer.DriveType Flash {
			get {
				// IntPtr.Zero marks a field ID that has not been looked up yet; the first access
				// resolves it by name and type signature and keeps it, so later reads and writes
				// skip the lookup.
				if (FLASH_jfieldId == IntPtr.Zero)
					FLASH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FLASH", "Lcom/zebra/sdk/printer/DriveType;");
				// Reads the Java static field on every access, so the managed property holds no
				// value of its own.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FLASH_jfieldId);
				// TransferLocalRef hands the local reference from the field read to the wrapper,
				// which is why no DeleteLocalRef follows here.
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.DriveType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FLASH_jfieldId == IntPtr.Zero)
					FLASH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FLASH", "Lcom/zebra/sdk/printer/DriveType;");

				// Creates a new local reference to the value's Java object that this setter owns.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FLASH_jfieldId, local_value);
				// Released right after the store because local references build up in the JNI
				// frame until deleted; the Java static field keeps its own reference to the
				// object.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for FLASH shared by the getter and setter; it stays zero until either is first
		/// used.
		/// </summary>
		static IntPtr FLASH_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']/field[@name='MASS_STORAGE']"
		[Register ("MASS_STORAGE")]
		public static global::Zebra.Printer.DriveType MassStorage {
			get {
				// Same lazy lookup as Flash, using a cache of its own, so resolving one constant
				// never resolves the others.
				if (MASS_STORAGE_jfieldId == IntPtr.Zero)
					MASS_STORAGE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MASS_STORAGE", "Lcom/zebra/sdk/printer/DriveType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MASS_STORAGE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.DriveType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MASS_STORAGE_jfieldId == IntPtr.Zero)
					MASS_STORAGE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MASS_STORAGE", "Lcom/zebra/sdk/printer/DriveType;");

				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MASS_STORAGE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for MASS_STORAGE, filled on the first get or set.
		/// </summary>
		static IntPtr MASS_STORAGE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']/field[@name='RAM']"
		[Register ("RAM")]
		public static global::Zebra.Printer.DriveType Ram {
			get {
				if (RAM_jfieldId == IntPtr.Zero)
					RAM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RAM", "Lcom/zebra/sdk/printer/DriveType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RAM_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.DriveType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (RAM_jfieldId == IntPtr.Zero)
					RAM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RAM", "Lcom/zebra/sdk/printer/DriveType;");

				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, RAM_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for RAM, filled on the first get or set.
		/// </summary>
		static IntPtr RAM_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']/field[@name='READ_ONLY']"
		[Register ("READ_ONLY")]
		public static global::Zebra.Printer.DriveType ReadOnly {
			get {
				if (READ_ONLY_jfieldId == IntPtr.Zero)
					READ_ONLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "READ_ONLY", "Lcom/zebra/sdk/printer/DriveType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, READ_ONLY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.DriveType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (READ_ONLY_jfieldId == IntPtr.Zero)
					READ_ONLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "READ_ONLY", "Lcom/zebra/sdk/printer/DriveType;");

				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, READ_ONLY_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for READ_ONLY, filled on the first get or set.
		/// </summary>
		static IntPtr READ_ONLY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']/field[@name='UNKNOWN']"
		[Register ("UNKNOWN")]
		public static global::Zebra.Printer.DriveType Unknown {
			get {
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/DriveType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNKNOWN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Zebra.Printer.DriveType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/DriveType;");

				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, UNKNOWN_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}
		/// <summary>
		/// Field ID for UNKNOWN, filled on the first get or set.
		/// </summary>
		static IntPtr UNKNOWN_jfieldId;

		/// <summary>
		/// Holds the class reference that JNIEnv.FindClass stores on first use; every field and
		/// method lookup in this type goes through it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Resolves the class by its JNI name only while java_class_handle is still zero,
				// and returns the stored handle afterwards.
				return JNIEnv.FindClass ("com/zebra/sdk/printer/DriveType", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the bound Java class of this wrapper, alongside
		/// ThresholdType for the managed side.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DriveType); }
		}

		/// <summary>
		/// Used when wrapping an existing Java enum object; because it is internal, code outside
		/// the assembly obtains instances only through the properties, ValueOf or Values.
		/// </summary>
		internal DriveType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/DriveType;", "")]
		public static unsafe global::Zebra.Printer.DriveType ValueOf (string p0)
		{
			// Method ID for the static valueOf(String), looked up once and then reused.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/DriveType;");
			// Copies the managed name into a new Java string whose local reference is released
			// once the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Java's valueOf matches constant names exactly: "RAM" yields the same object as Ram,
			// while "ram" or any name not declared in the enum makes the Java side throw
			// IllegalArgumentException.
			global::Zebra.Printer.DriveType __ret = global::Java.Lang.Object.GetObject<global::Zebra.Printer.DriveType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zebra.sdk.printer']/class[@name='DriveType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/zebra/sdk/printer/DriveType;", "")]
		public static unsafe global::Zebra.Printer.DriveType[] Values ()
		{
			// Method ID for the static values(), looked up once and then reused.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/DriveType;");
			// Builds a managed DriveType[] from the returned Java array and takes ownership of the
			// array's local reference; Java creates a new array on each values call, so changing
			// one result leaves the next one unaffected.
			return (global::Zebra.Printer.DriveType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Zebra.Printer.DriveType));
		}

	}
}
