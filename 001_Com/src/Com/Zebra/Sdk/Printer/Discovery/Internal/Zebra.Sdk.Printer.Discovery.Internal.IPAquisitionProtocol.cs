/*
 * Binds a sealed Java enum that lists IP acquisition modes: ALL, BOOTP, DHCP, DHCP_AND_BOOTP,
 * GLEAN, RARP and STATIC. Each of the seven constants is a static property with a getter and a
 * setter. The property resolves its Java field ID on first use, caches it, and reads or writes the
 * static field through class_ref. The static lookups IntToEnum, ValueOf and Values and the
 * instance method BitFieldValue follow the same pattern. Each one caches a method ID, makes the
 * JNI call, and wraps the returned local reference. Every value returned is a managed wrapper over
 * a Java object.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal;

[global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol", DoNotGenerateAcw=true)]
public sealed partial class IPAquisitionProtocol : global::Java.Lang.Enum
{

	/// <summary>
	/// Caches the JNI field ID for ALL; zero means it has not been looked up yet.
	/// </summary>
	static IntPtr ALL_jfieldId;
	[global::Android.Runtime.Register ("ALL")]
	public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol All {
		get {
			if (ALL_jfieldId == IntPtr.Zero)
				ALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			// GetStaticObjectField returns a new local reference to the Java constant.
			IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALL_jfieldId);
			// TransferLocalRef hands that local reference to the wrapper, so the getter does not
			// delete it itself.
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (__ret, JniHandleOwnership.TransferLocalRef)!;
		}
		set {
			if (ALL_jfieldId == IntPtr.Zero)
				ALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			// The setter needs a local JNI handle for the managed value to pass to SetStaticField.
			IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
			JNIEnv.SetStaticField (class_ref, ALL_jfieldId, local_value);
			// SetStaticField has stored the value in the Java field by this point, so the
			// temporary local handle is deleted to avoid leaking local references.
			JNIEnv.DeleteLocalRef (local_value);
		}
	}

	/// <summary>
	/// The BOOTP field ID is resolved on first use like every other constant's, so the first access
	/// from either accessor pays the lookup cost.
	/// </summary>
	static IntPtr BOOTP_jfieldId;
	[global::Android.Runtime.Register ("BOOTP")]
	public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol Bootp {
		get {
			if (BOOTP_jfieldId == IntPtr.Zero)
				BOOTP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOOTP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BOOTP_jfieldId);
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (__ret, JniHandleOwnership.TransferLocalRef)!;
		}
		set {
			if (BOOTP_jfieldId == IntPtr.Zero)
				BOOTP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOOTP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
			JNIEnv.SetStaticField (class_ref, BOOTP_jfieldId, local_value);
			JNIEnv.DeleteLocalRef (local_value);
		}
	}

	/// <summary>
	/// DHCP uses the same cache-then-read pattern; the getter and the setter share this one ID
	/// field.
	/// </summary>
	static IntPtr DHCP_jfieldId;
	[global::Android.Runtime.Register ("DHCP")]
	public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol Dhcp {
		get {
			if (DHCP_jfieldId == IntPtr.Zero)
				DHCP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DHCP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DHCP_jfieldId);
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (__ret, JniHandleOwnership.TransferLocalRef)!;
		}
		set {
			if (DHCP_jfieldId == IntPtr.Zero)
				DHCP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DHCP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
			JNIEnv.SetStaticField (class_ref, DHCP_jfieldId, local_value);
			JNIEnv.DeleteLocalRef (local_value);
		}
	}

	/// <summary>
	/// The property name DhcpAndBootp maps to the Java field DHCP_AND_BOOTP, as given in the
	/// Register attribute.
	/// </summary>
	static IntPtr DHCP_AND_BOOTP_jfieldId;
	[global::Android.Runtime.Register ("DHCP_AND_BOOTP")]
	public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol DhcpAndBootp {
		get {
			if (DHCP_AND_BOOTP_jfieldId == IntPtr.Zero)
				DHCP_AND_BOOTP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DHCP_AND_BOOTP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DHCP_AND_BOOTP_jfieldId);
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (__ret, JniHandleOwnership.TransferLocalRef)!;
		}
		set {
			if (DHCP_AND_BOOTP_jfieldId == IntPtr.Zero)
				DHCP_AND_BOOTP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DHCP_AND_BOOTP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
			JNIEnv.SetStaticField (class_ref, DHCP_AND_BOOTP_jfieldId, local_value);
			JNIEnv.DeleteLocalRef (local_value);
		}
	}

	/// <summary>
	/// GLEAN follows the same get and set pattern; only the field name in the lookup differs.
	/// </summary>
	static IntPtr GLEAN_jfieldId;
	[global::Android.Runtime.Register ("GLEAN")]
	public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol Glean {
		get {
			if (GLEAN_jfieldId == IntPtr.Zero)
				GLEAN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GLEAN", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GLEAN_jfieldId);
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (__ret, JniHandleOwnership.TransferLocalRef)!;
		}
		set {
			if (GLEAN_jfieldId == IntPtr.Zero)
				GLEAN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GLEAN", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
			JNIEnv.SetStaticField (class_ref, GLEAN_jfieldId, local_value);
			JNIEnv.DeleteLocalRef (local_value);
		}
	}

	/// <summary>
	/// RARP's ID is cached separately because each Java field has its own JNI field ID.
	/// </summary>
	static IntPtr RARP_jfieldId;
	[global::Android.Runtime.Register ("RARP")]
	public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol Rarp {
		get {
			if (RARP_jfieldId == IntPtr.Zero)
				RARP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RARP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RARP_jfieldId);
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (__ret, JniHandleOwnership.TransferLocalRef)!;
		}
		set {
			if (RARP_jfieldId == IntPtr.Zero)
				RARP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RARP", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
			JNIEnv.SetStaticField (class_ref, RARP_jfieldId, local_value);
			JNIEnv.DeleteLocalRef (local_value);
		}
	}

	/// <summary>
	/// The Java field STATIC is exposed as the property Static.
	/// </summary>
	static IntPtr STATIC_jfieldId;
	[global::Android.Runtime.Register ("STATIC")]
	public static global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol Static {
		get {
			if (STATIC_jfieldId == IntPtr.Zero)
				STATIC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STATIC", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, STATIC_jfieldId);
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (__ret, JniHandleOwnership.TransferLocalRef)!;
		}
		set {
			if (STATIC_jfieldId == IntPtr.Zero)
				STATIC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STATIC", "Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
			IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
			JNIEnv.SetStaticField (class_ref, STATIC_jfieldId, local_value);
			JNIEnv.DeleteLocalRef (local_value);
		}
	}

	/// <summary>
	/// Holds the class reference cached by FindClass; every field and method lookup in this type
	/// goes through class_ref.
	/// </summary>
	internal static IntPtr java_class_handle;
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol", ref java_class_handle);
		}
	}

	/// <summary>
	/// Because the class is sealed, these overrides always match the runtime type.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return typeof (IPAquisitionProtocol); }
	}

	/// <summary>
	/// The constructor is internal, so managed code obtains instances only by wrapping Java
	/// references, through the properties and lookups here.
	/// </summary>
	internal IPAquisitionProtocol (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	static IntPtr id_bitFieldValue;
	[global::Android.Runtime.Register ("bitFieldValue", "()I", "")]
	public unsafe int BitFieldValue ()
	{
		// The method ID is looked up once and reused by all later calls.
		if (id_bitFieldValue == IntPtr.Zero)
			id_bitFieldValue = JNIEnv.GetMethodID (class_ref, "bitFieldValue", "()I");
		// Calls the Java method on this instance and returns its int result unchanged, with no
		// check on its value.
		return JNIEnv.CallIntMethod (Handle, id_bitFieldValue);
	}

	static IntPtr id_intToEnum_I;
	[global::Android.Runtime.Register ("intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;", "")]
	public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol IntToEnum (int p0)
	{
		// Caches the static method ID for intToEnum on the first call.
		if (id_intToEnum_I == IntPtr.Zero)
			id_intToEnum_I = JNIEnv.GetStaticMethodID (class_ref, "intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
		try {
			// The one int argument is passed through a single JValue on the stack, so nothing on
			// the heap needs cleaning up.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The Java return value is wrapped with TransferLocalRef, so the wrapper owns its
			// local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (JNIEnv.CallStaticObjectMethod  (class_ref, id_intToEnum_I, __args), JniHandleOwnership.TransferLocalRef)!;
		} finally {
		}
	}

	static IntPtr id_valueOf_Ljava_lang_String_;
	[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;", "")]
	public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol ValueOf (string p0)
	{
		if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
			id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
		// The managed string is copied into a new Java string, which is a local reference that
		// this method must release.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol __ret = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
			return __ret;
		} finally {
			// Deletes the Java string in finally, so it is released even when the valueOf call
			// throws.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	static IntPtr id_values;
	[global::Android.Runtime.Register ("values", "()[Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;", "")]
	public static unsafe global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol[] Values ()
	{
		// The method ID for values is cached across calls.
		if (id_values == IntPtr.Zero)
			id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/discovery/internal/IPAquisitionProtocol;");
		try {
			// GetArray turns the returned Java array into a managed array of wrappers and takes
			// ownership of the array's local reference.
			return (Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zebra.Sdk.Printer.Discovery.Internal.IPAquisitionProtocol));
		} finally {
		}
	}

}
