/*
 * Binds a Java enum to .NET through JNI, so managed code can read its constants and call its
 * static valueOf and values methods. Every constant property and both methods resolve the Java
 * class through class_ref. Each one looks up a JNI field or method ID on first use and caches that
 * ID in a static IntPtr for later calls. Returned Java references are wrapped as managed peers by
 * Java.Lang.Object.GetObject or JNIEnv.GetArray, which take over the local reference. Managed
 * instances are only made around existing Java objects, through the internal handle constructor.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Util.FileConversion.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']"
	[global::Android.Runtime.Register ("com/zebra/sdk/util/fileConversion/internal/PrinterWrappingType", DoNotGenerateAcw=true)]
	public sealed class PrinterWrappingType : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='CISDF']"
		[Register ("CISDF")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Cisdf {
			// Reads the Java static field CISDF. The field ID is found once, then each get makes a
			// fresh JNI read of the field and returns a managed peer for the object it holds.
			get {
				// IntPtr.Zero marks an ID not yet looked up; there is no lock, so concurrent first
				// calls may each do the lookup and store the result.
				if (CISDF_jfieldId == IntPtr.Zero)
					CISDF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CISDF", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				// GetStaticObjectField returns a local reference, which stays valid only in the
				// current JNI frame unless it is deleted or handed on.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CISDF_jfieldId);
				// TransferLocalRef gives the local reference to GetObject, which releases it, so
				// no DeleteLocalRef follows here as it does in the setter.
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Writes the Java static field through the same cached ID as the getter, so whichever
			// accessor runs first does the lookup.
			set {
				if (CISDF_jfieldId == IntPtr.Zero)
					CISDF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CISDF", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, CISDF_jfieldId, __ref);
				// The Java field keeps its own reference to the stored object, so the local one is
				// deleted at once; skipping this would let local references pile up until the JNI
				// frame ends.
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='DC']"
		[Register ("DC")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Dc {
			// Dc works like Cisdf but caches its ID in DC_jfieldId; each constant property keeps
			// its own ID, since a JNI field ID belongs to one field only.
			get {
				if (DC_jfieldId == IntPtr.Zero)
					DC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DC", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DC_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DC_jfieldId == IntPtr.Zero)
					DC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DC", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DC_jfieldId, __ref);
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='DG']"
		[Register ("DG")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Dg {
			// Dg takes the same lookup, read and wrap steps, keyed by the Java field name DG and
			// the enum's own type signature.
			get {
				if (DG_jfieldId == IntPtr.Zero)
					DG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DG", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DG_jfieldId == IntPtr.Zero)
					DG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DG", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DG_jfieldId, __ref);
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='DY']"
		[Register ("DY")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Dy {
			// The signature passed with the name must match the Java field's declared type, here
			// the enum class itself, or GetStaticFieldID finds no field.
			get {
				if (DY_jfieldId == IntPtr.Zero)
					DY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DY", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DY_jfieldId == IntPtr.Zero)
					DY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DY", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DY_jfieldId, __ref);
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='DZ']"
		[Register ("DZ")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Dz {
			// Like every constant here, Dz is a property rather than a stored managed value, so a
			// get reflects what the Java field holds at that moment.
			get {
				if (DZ_jfieldId == IntPtr.Zero)
					DZ_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DZ", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DZ_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DZ_jfieldId == IntPtr.Zero)
					DZ_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DZ", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DZ_jfieldId, __ref);
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='HZO']"
		[Register ("HZO")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Hzo {
			// Hzo uses HZO_jfieldId; a new constant copied from this block needs its own ID field
			// too, or two properties would share one field's ID.
			get {
				if (HZO_jfieldId == IntPtr.Zero)
					HZO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HZO", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HZO_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (HZO_jfieldId == IntPtr.Zero)
					HZO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HZO", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, HZO_jfieldId, __ref);
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='MPF']"
		[Register ("MPF")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Mpf {
			get {
				if (MPF_jfieldId == IntPtr.Zero)
					MPF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MPF", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MPF_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MPF_jfieldId == IntPtr.Zero)
					MPF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MPF", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MPF_jfieldId, __ref);
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zebra.sdk.util.fileConversion.internal']/class[@name='PrinterWrappingType']/field[@name='UNSUPPORTED']"
		[Register ("UNSUPPORTED")]
		public static global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType Unsupported {
			// Unsupported is bound exactly like the other constants; nothing in this class treats
			// it specially.
			get {
				if (UNSUPPORTED_jfieldId == IntPtr.Zero)
					UNSUPPORTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNSUPPORTED", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNSUPPORTED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (UNSUPPORTED_jfieldId == IntPtr.Zero)
					UNSUPPORTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNSUPPORTED", "Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
				IntPtr __ref = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, UNSUPPORTED_jfieldId, __ref);
				JNIEnv.DeleteLocalRef (__ref);
			}
		}

		/// <summary>
		/// Cached JNI field IDs, one per constant property; each stays zero until its property's
		/// getter or setter first runs.
		/// </summary>
		static IntPtr CISDF_jfieldId;

		static IntPtr DC_jfieldId;

		static IntPtr DG_jfieldId;

		static IntPtr DY_jfieldId;

		static IntPtr DZ_jfieldId;

		static IntPtr HZO_jfieldId;

		static IntPtr MPF_jfieldId;

		static IntPtr UNSUPPORTED_jfieldId;

		/// <summary>
		/// Holds the Java class reference that FindClass fills on its first call; passing it by ref
		/// lets later calls reuse it instead of searching again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// new hides the base class_ref so every JNI lookup in this class targets the Java class
		/// named here.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/util/fileConversion/internal/PrinterWrappingType", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the binding base which Java class and managed type
		/// this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrinterWrappingType); }
		}

		/// <summary>
		/// Calls the Java enum's static valueOf with p0 converted to a Java string; under Java enum
		/// rules, a name that matches no constant makes valueOf throw IllegalArgumentException,
		/// which surfaces as an exception here.
		/// </summary>
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// The Java string is only needed for the call, so its local reference is deleted
			// before returning; the result's reference already belongs to GetObject.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Calls the Java enum's static values method and turns the returned Java array into a
		/// managed array of wrappers, in Java declaration order.
		/// </summary>
		[Register ("values", "()[Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;", "")]
		public static unsafe global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/util/fileConversion/internal/PrinterWrappingType;");
			// TransferLocalRef hands the Java array's local reference to GetArray, which releases
			// it once the managed array is built.
			return (global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Util.FileConversion.Internal.PrinterWrappingType));
		}

		/// <summary>
		/// Cached static method IDs for valueOf and values, filled on first call like the field
		/// IDs.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		static IntPtr id_values;

		/// <summary>
		/// Wraps an existing Java reference; the JniHandleOwnership value tells the base what to do
		/// with that reference.
		/// </summary>
		internal PrinterWrappingType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
