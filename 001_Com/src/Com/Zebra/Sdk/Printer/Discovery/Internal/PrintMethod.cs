/*
 * Exposes a Java enum to .NET through JNI. Each member looks up a JNI field or method ID the first
 * time it is used, caches it in a static field, and then reads, writes or calls through class_ref.
 * That class reference is looked up by name and cached in java_class_handle, and every other
 * member depends on it. Returned Java references become managed PrintMethod wrappers that own the
 * local reference. Java strings or handles created for arguments are deleted after the call.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal {

	[global::Android.Runtime.Register ("com/zebra/sdk/printer/discovery/internal/PrintMethod", DoNotGenerateAcw=true)]
	public sealed class PrintMethod : global::Java.Lang.Enum {

		/// <summary>
		/// Cached field ID for DIRECT_THERMAL; zero means it has not been looked up yet, and either
		/// accessor fills it on first use.
		/// </summary>
		static IntPtr DIRECT_THERMAL_jfieldId;

		[Register ("DIRECT_THERMAL")]
		public static Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod DirectThermal {
			get {
				if (DIRECT_THERMAL_jfieldId == IntPtr.Zero)
					DIRECT_THERMAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DIRECT_THERMAL", "Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DIRECT_THERMAL_jfieldId);
				// TransferLocalRef hands the local reference to the wrapper, so there is no
				// DeleteLocalRef here, unlike in the setter.
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DIRECT_THERMAL_jfieldId == IntPtr.Zero)
					DIRECT_THERMAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DIRECT_THERMAL", "Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;");
				// The setter makes its own local handle for the value, so it must delete that
				// handle once the field has been written.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DIRECT_THERMAL_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Cached field ID for THERMAL_TRANSFER, filled lazily in the same way as the
		/// DIRECT_THERMAL one.
		/// </summary>
		static IntPtr THERMAL_TRANSFER_jfieldId;

		[Register ("THERMAL_TRANSFER")]
		public static Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod ThermalTransfer {
			get {
				if (THERMAL_TRANSFER_jfieldId == IntPtr.Zero)
					THERMAL_TRANSFER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THERMAL_TRANSFER", "Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THERMAL_TRANSFER_jfieldId);
				return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (THERMAL_TRANSFER_jfieldId == IntPtr.Zero)
					THERMAL_TRANSFER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THERMAL_TRANSFER", "Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, THERMAL_TRANSFER_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Holds the class handle that FindClass fills in through its ref parameter; it stays zero
		/// until class_ref is first read.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/PrintMethod", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells the base class which Java class and managed type this
		/// wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PrintMethod); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether the wrapper takes ownership
		/// of that handle.
		/// </summary>
		internal PrintMethod (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_intToEnum_I;

		[Register ("intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;", "")]
		public static unsafe Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod IntToEnum (int p0)
		{
			// The int is passed straight to the Java static method as a JValue, and the returned
			// reference is wrapped with ownership taken.
			if (id_intToEnum_I == IntPtr.Zero)
				id_intToEnum_I = JNIEnv.GetStaticMethodID (class_ref, "intToEnum", "(I)Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;");
			return global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod> (JNIEnv.CallStaticObjectMethod  (class_ref, id_intToEnum_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_value;

		[Register ("value", "()I", "")]
		public unsafe int Value ()
		{
			if (id_value == IntPtr.Zero)
				id_value = JNIEnv.GetMethodID (class_ref, "value", "()I");
			// Calls the instance method on this object's own Handle, so it needs a live wrapped
			// Java object.
			return JNIEnv.CallIntMethod (Handle, id_value);
		}

		static IntPtr id_valueOf_Ljava_lang_String_;

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;", "")]
		public static unsafe Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;");
			// The managed string is copied into a new Java string. It is deleted only after the
			// call returns, because the call still uses it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod __ret = global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;

		[Register ("values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;", "")]
		public static unsafe Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/zebra/sdk/printer/discovery/internal/PrintMethod;");
			// GetArray turns the returned Java array into a managed array of PrintMethod wrappers
			// and takes ownership of the array reference.
			return (Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (Com.Zebra.Sdk.Printer.Discovery.Internal.PrintMethod));
		}
	}
}
