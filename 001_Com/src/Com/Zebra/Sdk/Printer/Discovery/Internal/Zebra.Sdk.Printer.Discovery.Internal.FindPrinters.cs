/*
 * Exposes a Java discovery class to managed code through JNI. It caches the Java class reference
 * and method IDs in static fields, and each ID is looked up on first use. The constructor either
 * adopts an existing Java object or creates a new one. SetSocketOptions works in both directions.
 * Managed callers invoke the Java method. When Java calls it, the registered handler routes the
 * call back to the managed override.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal;

[global::Android.Runtime.RegisterAttribute ("com/zebra/sdk/printer/discovery/internal/FindPrinters", DoNotGenerateAcw=true)]
public partial class FindPrinters : Com.Zebra.Sdk.Printer.Discovery.Internal.BroadcastA
{
	/// <summary>
	/// Holds the class reference that FindClass fills on the first access to class_ref, so later
	/// accesses reuse it.
	/// </summary>
	internal static IntPtr java_class_handle;
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/internal/FindPrinters", ref java_class_handle);
		}
	}

	/// <summary>
	/// SetSocketOptions compares these overrides against the runtime type to choose between a
	/// virtual and a nonvirtual Java call.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return typeof (FindPrinters); }
	}

	/// <summary>
	/// Wraps a Java object that already exists; transfer says whether this wrapper takes ownership
	/// of the passed reference.
	/// </summary>
	protected FindPrinters (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	static IntPtr id_ctor;
	[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
	public unsafe FindPrinters () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero handle means the Java side already created this instance, so creating a
		// second Java object would be wrong.
		if (Handle != IntPtr.Zero)
			return;

		try {
			// A managed subclass needs a Java object of its own registered type, not of the base
			// Java class, so the instance is created from GetType().
			if (GetType () != typeof (FindPrinters)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}
			// The constructor ID is resolved once and then kept in id_ctor for every later
			// instance.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		} finally {
		}
	}

	/// <summary>
	/// Caches the delegate so the marshalling wrapper is built only on the first request.
	/// </summary>
	static Delegate cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_;
#pragma warning disable 0169
	/// <summary>
	/// The Register attribute on SetSocketOptions names this method, which supplies the callback
	/// used when Java dispatches setSocketOptions to a managed override.
	/// </summary>
	static Delegate GetSetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_Handler ()
	{
		if (cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ == null)
			cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_);
		return cb_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_;
	}

	/// <summary>
	/// Turns the raw JNI handles back into managed wrappers without taking ownership of either one,
	/// then calls the virtual method so any override runs.
	/// </summary>
	static void n_SetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		FindPrinters __this = global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Printer.Discovery.Internal.FindPrinters> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		Com.Zebra.Sdk.Printer.Discovery.Internal.IZebraDiscoSocket p0 = global::Java.Lang.Object.GetObject<Com.Zebra.Sdk.Printer.Discovery.Internal.IZebraDiscoSocket> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.SetSocketOptions (p0);
	}
#pragma warning restore 0169

	static IntPtr id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_;
	[global::Android.Runtime.Register ("setSocketOptions", "(Lcom/zebra/sdk/printer/discovery/internal/ZebraDiscoSocket;)V", "GetSetSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_Handler")]
	protected override unsafe void SetSocketOptions (Com.Zebra.Sdk.Printer.Discovery.Internal.IZebraDiscoSocket p0)
	{
		if (id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ == IntPtr.Zero)
			id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_ = JNIEnv.GetMethodID (class_ref, "setSocketOptions", "(Lcom/zebra/sdk/printer/discovery/internal/ZebraDiscoSocket;)V");
		// For the exact type a virtual call is enough; a subclass calls this class's Java
		// implementation nonvirtually, which keeps a base call from a managed override from
		// dispatching back into that override.
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod (Handle, id_setSocketOptions_Lcom_zebra_sdk_printer_discovery_internal_ZebraDiscoSocket_, new JValue (p0));
		else
			JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSocketOptions", "(Lcom/zebra/sdk/printer/discovery/internal/ZebraDiscoSocket;)V"), new JValue (p0));
		// Keeps p0 reachable until the JNI call has returned, so its Java object cannot be
		// collected while it is still in use.
		global::System.GC.KeepAlive (p0);
	}

}
