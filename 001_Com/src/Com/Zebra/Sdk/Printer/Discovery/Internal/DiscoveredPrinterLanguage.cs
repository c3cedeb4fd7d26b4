/*
 * Exposes the printer language values Cpcl, Epl, Zpl and Unknown, which are static fields of a
 * Java enum class. It also forwards conversions between those values and ints, bitmasks and names
 * to that Java class. Each member looks up its JNI field or method ID on first use, stores it in a
 * static IntPtr, and reuses it afterwards; zero means not yet looked up. Every lookup goes through
 * class_ref, which resolves the Java class once. Java references handed back are wrapped as
 * managed objects that take over the local reference, so callers free nothing.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {

	/// <summary>
	/// <para>This enum contains values that describe the printer language reported by discovered printers.</para>
	/// </summary>
	// Metadata.xml XPath enum reference: path="/api/package[@name='com.zebra.sdk.printer.discovery.internal']/enum[@name='DiscoveredPrinterLanguage']"
	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage", DoNotGenerateAcw=true)]
	public sealed class DiscoveredPrinterLanguage : global::Java.Lang.Enum {


		/// <summary>
		/// Cached JNI ID of the static CPCL field, shared by the getter and the setter; it stays
		/// zero until whichever of them runs first fills it in.
		/// </summary>
		static IntPtr CPCL_jfieldId;

		[global::Android.Runtime.Register ("CPCL")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage Cpcl {
			get {
				// The name-and-signature lookup runs only on the first access; every later read or
				// write reuses the stored ID.
				if (CPCL_jfieldId == IntPtr.Zero)
					CPCL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CPCL", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				// GetStaticObjectField yields a local reference, and TransferLocalRef on the next
				// line hands it to the returned wrapper, which is why the getter deletes nothing
				// itself.
				var __ret = JNIEnv.GetStaticObjectField (class_ref, CPCL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (CPCL_jfieldId == IntPtr.Zero)
					CPCL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CPCL", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				// The managed value becomes a temporary local reference that is deleted right
				// after the Java field has taken it, so repeated sets do not pile up local
				// references in the current JNI frame.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CPCL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// EPL field ID, filled in lazily the same way as the CPCL one.
		/// </summary>
		static IntPtr EPL_jfieldId;

		[global::Android.Runtime.Register ("EPL")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage Epl {
			get {
				if (EPL_jfieldId == IntPtr.Zero)
					EPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EPL", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				var __ret = JNIEnv.GetStaticObjectField (class_ref, EPL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (EPL_jfieldId == IntPtr.Zero)
					EPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EPL", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, EPL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// The UNKNOWN field is found by name and type signature; a mismatch in either only shows
		/// up when this property is first used.
		/// </summary>
		static IntPtr UNKNOWN_jfieldId;

		[global::Android.Runtime.Register ("UNKNOWN")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage Unknown {
			get {
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				var __ret = JNIEnv.GetStaticObjectField (class_ref, UNKNOWN_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (UNKNOWN_jfieldId == IntPtr.Zero)
					UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, UNKNOWN_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// ZPL field ID, shared by the getter and setter below.
		/// </summary>
		static IntPtr ZPL_jfieldId;

		[global::Android.Runtime.Register ("ZPL")]
		public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage Zpl {
			get {
				if (ZPL_jfieldId == IntPtr.Zero)
					ZPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				var __ret = JNIEnv.GetStaticObjectField (class_ref, ZPL_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ZPL_jfieldId == IntPtr.Zero)
					ZPL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZPL", "Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ZPL_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Holds the Java class handle once FindClass has resolved it; class_ref passes it by ref
		/// so the lookup by name runs only while it is still zero.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper stands for; the decoder properties in this document compare
		/// against them to choose virtual or non-virtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DiscoveredPrinterLanguage); }
		}

		/// <summary>
		/// Wraps an existing Java constant, as GetObject does for every value returned from this
		/// class; transfer says whether the wrapper takes over that reference.
		/// </summary>
		internal DiscoveredPrinterLanguage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_bitFieldValue;
		[global::Android.Runtime.Register ("bitFieldValue", "()I", "")]
		public int BitFieldValue ()
		{
			if (id_bitFieldValue == IntPtr.Zero)
				id_bitFieldValue = JNIEnv.GetMethodID (class_ref, "bitFieldValue", "()I");
			// Calls the Java instance method bitFieldValue on this constant's object through
			// Handle and returns its int unchanged.
			return JNIEnv.CallIntMethod (Handle, id_bitFieldValue);
		}

		static IntPtr id_getEnumSetFromBitmask_I;
		[global::Android.Runtime.Register ("getEnumSetFromBitmask", "(I)Ljava/util/Set;", "")]
		public static unsafe global::System.Collections.Generic.ICollection<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage> GetEnumSetFromBitmask (int p0)
		{
			if (id_getEnumSetFromBitmask_I == IntPtr.Zero)
				id_getEnumSetFromBitmask_I = JNIEnv.GetStaticMethodID (class_ref, "getEnumSetFromBitmask", "(I)Ljava/util/Set;");
			try {
				// A one-element JValue array on the stack carries the bitmask; stackalloc memory
				// does not move, so the pointer stays valid through the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The returned java.util.Set is wrapped as a JavaSet that takes over its local
				// reference and is exposed as an ICollection.
				return global::Android.Runtime.JavaSet<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_getEnumSetFromBitmask_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_intToEnum_I;
		[global::Android.Runtime.Register ("intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage IntToEnum (int p0)
		{
			if (id_intToEnum_I == IntPtr.Zero)
				id_intToEnum_I = JNIEnv.GetStaticMethodID (class_ref, "intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Passes the int to the static Java method intToEnum and wraps the constant it
				// returns; which int maps to which constant is decided on the Java side.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage> (JNIEnv.CallStaticObjectMethod  (class_ref, id_intToEnum_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
			// The name is copied into a new Java string; the finally block deletes that local
			// reference whether valueOf returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				var __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		[global::Android.Runtime.Register ("values", "()[Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;", "")]
		public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/discovery/internal/DiscoveredPrinterLanguage;");
			// GetArray turns the Java array returned by values into a managed array of
			// DiscoveredPrinterLanguage wrappers; it is typed as System.Array, hence the cast.
			return (global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Printer.Discovery.Internal.DiscoveredPrinterLanguage));
		}

	}
}
