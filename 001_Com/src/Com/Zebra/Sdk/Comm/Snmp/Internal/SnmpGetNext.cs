/*
 * Binds a Java class to managed code, giving a constructor that takes a string and preferences
 * object and an init method taking a string, all carried out through JNI. The class also declares
 * the Java.Util.IObserver interface. The class reference and method IDs are cached statically and
 * shared by every instance. Managed subclasses get their own Java peer, and Java calls to init on
 * them are routed back into the managed Init override.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Snmp.Internal {
	[global::Android.Runtime.Register ("com/zebra/sdk/comm/snmp/internal/SnmpGetNext", DoNotGenerateAcw=true)]
	public class SnmpGetNext : global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpV1, global::Java.Util.IObserver {
		/// <summary>
		/// Holds the class reference that FindClass resolves on first use and then returns
		/// unchanged.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/comm/snmp/internal/SnmpGetNext", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Used with ThresholdClass in Init to detect whether this object is a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (SnmpGetNext); }
		}

		/// <summary>
		/// Attaches to an already existing Java object rather than creating one; transfer states
		/// how the reference is owned.
		/// </summary>
		protected SnmpGetNext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V", "")]
		public SnmpGetNext (string p0, global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpPreferences p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a peer was already attached before this body runs, no new Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A subclass is created from its own runtime type, so the Java side gets the
			// subclass's peer class rather than this one.
			if (((object) this).GetType () != typeof (SnmpGetNext)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V", new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (this.Handle, "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V", new JValue (native_p0), new JValue (p1));
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// Looked up only on the first exact-type construction; later calls reuse the stored
			// ID.
			if (id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/zebra/sdk/comm/snmp/internal/SnmpPreferences;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_, new JValue (native_p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (this.Handle, 
			                           class_ref, id_ctor_Ljava_lang_String_Lcom_zebra_sdk_comm_snmp_internal_SnmpPreferences_, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
			// Stops p1 from being collected while its handle is still in use by the constructor
			// call.
			GC.KeepAlive (p1);
		}


		static Delegate cb_init_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInit_Ljava_lang_String_Handler ()
		{
			if (cb_init_Ljava_lang_String_ == null)
				cb_init_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Init_Ljava_lang_String_);
			return cb_init_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java. The references are read without taking ownership, and the call goes
		/// through virtual Init, so a managed override receives it.
		/// </summary>
		static void n_Init_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpGetNext __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Comm.Snmp.Internal.SnmpGetNext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
			// A subclass must call the Java method non-virtually; a virtual call would re-enter
			// the override through the registered handler and recurse.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (  Handle, id_init_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod (  Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "init", "(Ljava/lang/String;)V"), new JValue (native_p0));
			// Frees the temporary string reference made for this call.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
}
