/*
 * Binds a Java class that implements the Zebra.Printer.Discovery IDiscoveryHandler interface and
 * is built from a Com.Zebra.Android.Discovery.IDiscoveryHandler. A .NET call to DiscoveryError,
 * DiscoveryFinished or FoundPrinter looks up a JNI method ID and invokes the Java method on this
 * object's handle. A call from Java arrives through a static n_ callback, which finds the managed
 * peer and runs the same virtual method, so a managed subclass override is honoured. Method IDs
 * and callback delegates are cached in static fields on first use, all resolved against class_ref.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Android.Printer.Internal {
	[global::Android.Runtime.Register ("com/zebra/android/printer/internal/LegacyDiscoveryHandlerConverter", DoNotGenerateAcw=true)]
	public class LegacyDiscoveryHandlerConverter : global::Java.Lang.Object, global::Zebra.Printer.Discovery.IDiscoveryHandler {

		/// <summary>
		/// FindClass fills this through its ref argument on the first lookup, so later reads of
		/// class_ref reuse the cached class reference.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/android/printer/internal/LegacyDiscoveryHandlerConverter", ref java_class_handle);
			}
		}

		/// <summary>
		/// The base type uses ThresholdClass and ThresholdType to identify the Java class and the
		/// managed type this layer binds; each method compares GetType() with ThresholdType to
		/// choose virtual or nonvirtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LegacyDiscoveryHandlerConverter); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java object; transfer states
		/// whether the wrapper takes over the JNI reference.
		/// </summary>
		protected LegacyDiscoveryHandlerConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lcom_zebra_android_discovery_DiscoveryHandler_;
		[global::Android.Runtime.Register (".ctor", "(Lcom/zebra/android/discovery/DiscoveryHandler;)V", "")]
		public LegacyDiscoveryHandlerConverter (global::Com.Zebra.Android.Discovery.IDiscoveryHandler p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java instance is created from the subclass's own type by
			// constructor signature, so the Java object matches the subclass rather than this
			// class.
			if (GetType () != typeof (LegacyDiscoveryHandlerConverter)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lcom/zebra/android/discovery/DiscoveryHandler;)V", new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/zebra/android/discovery/DiscoveryHandler;)V", new JValue (p0));
				return;
			}

			// The constructor ID is resolved once and then reused from the static field.
			if (id_ctor_Lcom_zebra_android_discovery_DiscoveryHandler_ == IntPtr.Zero)
				id_ctor_Lcom_zebra_android_discovery_DiscoveryHandler_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/zebra/android/discovery/DiscoveryHandler;)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_zebra_android_discovery_DiscoveryHandler_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_zebra_android_discovery_DiscoveryHandler_, new JValue (p0));
			// Only p0's handle went into the JValue, so p0 is kept reachable until the JNI call
			// has returned.
			GC.KeepAlive (p0);
		}

		static Delegate cb_discoveryError_Ljava_lang_String_;
		static IntPtr id_discoveryError_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Registered as the connector for discoveryError in the Register attribute below; the
		/// delegate is created on the first request and reused after that.
		/// </summary>
		static Delegate GetDiscoveryError_Ljava_lang_String_Handler ()
		{
			if (cb_discoveryError_Ljava_lang_String_ == null)
				cb_discoveryError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DiscoveryError_Ljava_lang_String_);
			return cb_discoveryError_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calls this entry point: it wraps the native this and the Java string without taking
		/// ownership, then calls the virtual method so that overrides run.
		/// </summary>
		static void n_DiscoveryError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			LegacyDiscoveryHandlerConverter __this = global::Java.Lang.Object.GetObject<LegacyDiscoveryHandlerConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DiscoveryError (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("discoveryError", "(Ljava/lang/String;)V", "GetDiscoveryError_Ljava_lang_String_Handler")]
		public virtual unsafe void DiscoveryError (string p0)
		{
			if (id_discoveryError_Ljava_lang_String_ == IntPtr.Zero)
				id_discoveryError_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "discoveryError", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The exact type gets a normal virtual call. A subclass gets a nonvirtual call to
			// ThresholdClass's implementation, so a base call from an override does not loop back
			// into itself; in that branch the method ID is looked up on every call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (  Handle, id_discoveryError_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (  Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "discoveryError", "(Ljava/lang/String;)V"), new JValue (native_p0));
			// NewString produced a local reference, so it is released once the call returns.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_discoveryFinished;
		static IntPtr id_discoveryFinished;
#pragma warning disable 0169
		/// <summary>
		/// Follows the same lazy creation as the discoveryError connector, with no argument to
		/// convert.
		/// </summary>
		static Delegate GetDiscoveryFinishedHandler ()
		{
			if (cb_discoveryFinished == null)
				cb_discoveryFinished = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DiscoveryFinished);
			return cb_discoveryFinished;
		}

		static void n_DiscoveryFinished (IntPtr jnienv, IntPtr native__this)
		{
			LegacyDiscoveryHandlerConverter __this = global::Java.Lang.Object.GetObject<LegacyDiscoveryHandlerConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DiscoveryFinished ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("discoveryFinished", "()V", "GetDiscoveryFinishedHandler")]
		public virtual unsafe void DiscoveryFinished ()
		{
			if (id_discoveryFinished == IntPtr.Zero)
				id_discoveryFinished = JNIEnv.GetMethodID (class_ref, "discoveryFinished", "()V");
			// Uses the same virtual-versus-nonvirtual rule as DiscoveryError.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (  Handle, id_discoveryFinished);
			else
				JNIEnv.CallNonvirtualVoidMethod  (  Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "discoveryFinished", "()V"));
		}

		static Delegate cb_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
		static IntPtr id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
#pragma warning disable 0169
		static Delegate GetFoundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_Handler ()
		{
			if (cb_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ == null)
				cb_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_FoundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_);
			return cb_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_;
		}

		static void n_FoundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			LegacyDiscoveryHandlerConverter __this = global::Java.Lang.Object.GetObject<LegacyDiscoveryHandlerConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java printer object is wrapped as a managed DiscoveredPrinter without taking
			// over its reference.
			global::Zebra.Printer.Discovery.DiscoveredPrinter p0 = global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.DiscoveredPrinter> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.FoundPrinter (p0);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("foundPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V", "GetFoundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_Handler")]
		public virtual unsafe void FoundPrinter (global::Zebra.Printer.Discovery.DiscoveredPrinter p0)
		{
			if (id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ == IntPtr.Zero)
				id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_ = JNIEnv.GetMethodID (class_ref, "foundPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (  Handle, id_foundPrinter_Lcom_zebra_sdk_printer_discovery_DiscoveredPrinter_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (  Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "foundPrinter", "(Lcom/zebra/sdk/printer/discovery/DiscoveredPrinter;)V"), new JValue (p0));
			// Keeps p0 reachable until the Java call has finished using its handle.
			GC.KeepAlive (p0);
		}

	}
}
