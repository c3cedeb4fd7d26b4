/*
 * Wraps a Java enum class through JNI, exposing its three static constants as properties and
 * forwarding its methods to the Java side: bit value, bitmask to set, int to constant, name lookup
 * and the full value list. Each member resolves its JNI field or method ID the first time it is
 * used, caches it in a static IntPtr, and finds the class through class_ref. Java results arrive
 * as local references and are passed with TransferLocalRef to GetObject, JavaSet.FromJniHandle or
 * JNIEnv.GetArray, so the wrapper takes ownership of them. No call order is needed, because every
 * member resolves what it needs itself.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal
{
	[global::Android.Runtime.Register("com/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage", DoNotGenerateAcw=true)]
	public sealed partial class SecondaryPrinterLanguage : global::Java.Lang.Enum {
		[Register ("SGD")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage Sgd {
			get {
				// A zero ID means the field has not been resolved yet. After the first lookup, the
				// cached ID is reused for every later get or set.
				if (SGD_jfieldId == IntPtr.Zero)
					SGD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SGD", "Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SGD_jfieldId);
				// TransferLocalRef hands the local reference returned by GetStaticObjectField to
				// the wrapper, so this getter does not delete it.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SGD_jfieldId == IntPtr.Zero)
					SGD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SGD", "Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
				// The setter makes a temporary local handle for value and deletes it after the
				// store, because the Java static field holds its own reference to the object.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SGD_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("SNMP")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage Snmp {
			get {
				// Same lazy lookup as Sgd, but for the SNMP field. It uses its own cached ID.
				if (SNMP_jfieldId == IntPtr.Zero)
					SNMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SNMP", "Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SNMP_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SNMP_jfieldId == IntPtr.Zero)
					SNMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SNMP", "Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SNMP_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("UNKNOWN")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage Unknown {
			get {
				// Same lazy lookup as Sgd, but for the UNKNOWN field. It uses its own cached ID.
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNKNOWN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, UNKNOWN_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached JNI field IDs, one per constant. Each stays zero until its property is first read
		/// or written.
		/// </summary>
		static IntPtr SGD_jfieldId;

		static IntPtr SNMP_jfieldId;

		static IntPtr UNKNOWN_jfieldId;
		/// <summary>
		/// FindClass fills this handle through its ref parameter. Later reads of class_ref can then
		/// reuse the stored class reference.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports this binding's Java class and managed type to the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SecondaryPrinterLanguage); }
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer value tells the base class who owns
		/// javaReference.
		/// </summary>
		internal SecondaryPrinterLanguage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_bitFieldValue;
		[Register ("bitFieldValue", "()I", "")]
		public int BitFieldValue ()
		{
			if (id_bitFieldValue == IntPtr.Zero)
				id_bitFieldValue = JNIEnv.GetMethodID (class_ref, "bitFieldValue", "()I");
			// Calls the Java instance method on this object's Handle. The "()I" signature makes
			// the result a plain int.
			return JNIEnv.CallIntMethod (Handle, id_bitFieldValue);
		}

		static IntPtr id_getEnumSetFromBitmask_I;
		[Register ("getEnumSetFromBitmask", "(I)Ljava/util/Set;", "")]
		public static unsafe global::System.Collections.Generic.ICollection<global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage> GetEnumSetFromBitmask (int p0)
		{
			if (id_getEnumSetFromBitmask_I == IntPtr.Zero)
				id_getEnumSetFromBitmask_I = JNIEnv.GetStaticMethodID (class_ref, "getEnumSetFromBitmask", "(I)Ljava/util/Set;");
			try {
				// The int argument goes in a one-element JValue array on the stack. The finally
				// block is empty because an int needs no JNI reference released.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
			// JavaSet wraps the java.util.Set the Java method returns, so the managed collection
			// is a view of that set.
			return global::Android.Runtime.JavaSet<global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getEnumSetFromBitmask_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_intToEnum_I;
		[Register ("intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage IntToEnum (int p0)
		{
			if (id_intToEnum_I == IntPtr.Zero)
				id_intToEnum_I = JNIEnv.GetStaticMethodID (class_ref, "intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same argument setup as GetEnumSetFromBitmask. The returned object reference is
				// wrapped as a SecondaryPrinterLanguage.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage> (JNIEnv.CallStaticObjectMethod  (class_ref, id_intToEnum_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
			// p0 becomes a Java string local reference. The finally block deletes it even if the
			// Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		[Register ("values", "()[Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/discovery/internal/SecondaryPrinterLanguage;");
				// The returned Java array reference is converted by GetArray into a managed
				// SecondaryPrinterLanguage array. TransferLocalRef lets GetArray own the local
				// reference.
				return (global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Printer.Discovery.Internal.SecondaryPrinterLanguage));
		}
	}
}
