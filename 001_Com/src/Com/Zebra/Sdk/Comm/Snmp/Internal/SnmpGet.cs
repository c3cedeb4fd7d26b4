/*
 * Wraps a Java class so managed code can create its instances and call their init method through
 * JNI. The class also declares the Java.Util.IObserver interface. Both constructors and Init share
 * one cached class reference and lazily cached method IDs. Managed subclasses get their own Java
 * peer. A Java call to init on such an object comes back through the registered handler to the
 * managed Init override.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Snmp.Internal {
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/snmp/internal/SnmpGet", DoNotGenerateAcw=true)]
	public class SnmpGet : global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpV1, global::Java.Util.IObserver {
		/// <summary>
		/// Cached JNI class reference; FindClass fills it through the ref argument on the first
		/// access and reuses it afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/snmp/internal/SnmpGet", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Init compares the runtime type with this to tell an exact instance from a managed
		/// subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (SnmpGet); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes ownership of
		/// the given reference.
		/// </summary>
		protected SnmpGet (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V", "")]
		public SnmpGet (string p0, global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpPreferences p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a peer is already attached, so creating another Java object
			// here would orphan one.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// For a managed subclass, the instance is built from the runtime type, so its own Java
			// peer class runs the constructor instead of this base class.
			if (((object) this).GetType () != typeof (SnmpGet)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V", new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (this.Handle, "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V", new JValue (native_p0), new JValue (p1));
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// The constructor ID is looked up once and kept in a static field for later
			// constructions.
			if (id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_, new JValue (native_p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (this.Handle, 
			                           class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_, new JValue (native_p0), new JValue (p1));
			// The string's local reference is only needed for the constructor call, so it is
			// released here to avoid accumulating local references.
			JNIEnv.DeleteLocalRef (native_p0);
			// Keeps p1 reachable until the JNI call that uses its handle has finished.
			GC.KeepAlive (p1);
		}


		static Delegate cb_init_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached delegate that the Register attribute on Init names, so Java calls to
		/// init can reach managed code.
		/// </summary>
		static Delegate GetInit_Ljava_lang_String_Handler ()
		{
			if (cb_init_Ljava_lang_String_ == null)
				cb_init_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Init_Ljava_lang_String_);
			return cb_init_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java; it resolves the managed wrapper and string without taking
		/// ownership of either reference, then calls the virtual Init so overrides run.
		/// </summary>
		static void n_Init_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpGet __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpGet> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0);
		}
#pragma warning restore 0169

		static IntPtr id_init_Ljava_lang_String_;
		[global::Android.Runtime.Register ("init", "(Ljava/lang/String;)V", "GetInit_Ljava_lang_String_Handler")]
		public unsafe virtual void Init (string p0)
		{
			if (id_init_Ljava_lang_String_ == IntPtr.Zero)
				id_init_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "init", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// An exact instance uses normal virtual dispatch. A subclass calls the Java
			// implementation non-virtually, so the call does not loop back through n_Init into its
			// own override.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (  Handle, id_init_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod (  Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "init", "(Ljava/lang/String;)V"), new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
}
