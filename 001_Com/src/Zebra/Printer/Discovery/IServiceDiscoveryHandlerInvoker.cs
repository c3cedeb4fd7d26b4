/*
 * Lets managed code call a Java object that implements the service discovery handler interface,
 * and lets Java call back into a managed implementation of it. Construction checks the handle
 * against the interface class, then holds the object's runtime class as a global reference. Method
 * lookups and Dispose both use that reference. Outgoing calls look up a Java method ID on first
 * use and cache it per instance. Incoming calls arrive through static callbacks that find the
 * managed peer for the Java object and forward to it.
 */
using System;
using Java.Interop;
using Android.Runtime;
using Java.Lang;
using Java.IO;
using Java.Nio.Channels;
using Zebra.Communications;

namespace Zebra.Printer.Discovery
{
	[global::Android.Runtime.RegisterAttribute("com/zebra/sdk/printer/discovery/ServiceDiscoveryHandler", DoNotGenerateAcw=true)]
	internal class IServiceDiscoveryHandlerInvoker : Java.Lang.Object, IServiceDiscoveryHandler
	{
		/// <summary>
		/// Resolved once when the type is initialised and used only by Validate for the instance-of
		/// test; it is the interface class, while class_ref is each object's own runtime class.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/zebra/sdk/printer/discovery/ServiceDiscoveryHandler");

		/// <summary>
		/// Global reference owned by this instance: created in the constructor, released in
		/// Dispose, and used as the class for every method ID lookup here.
		/// </summary>
		IntPtr class_ref;
		
		public static global::Zebra.Printer.Discovery.IServiceDiscoveryHandler GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.IServiceDiscoveryHandler> (handle, transfer);
		}
		
		/// <summary>
		/// Runs as the base constructor argument, so a handle whose object does not implement the
		/// interface fails with InvalidCastException before any wrapper state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						   JNIEnv.GetClassNameFromInstance (handle), "com.zebra.sdk.printer.discovery.ServiceDiscoveryHandler"));
			return handle;
		}
		
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing after release means a second Dispose finds IntPtr.Zero and does not delete
			// the same global reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
		
		public IServiceDiscoveryHandlerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference valid only in the current native frame, so
			// it is promoted to a global one and the local is freed straight away.
			IntPtr jclass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (jclass);
			JNIEnv.DeleteLocalRef (jclass);
		}
		
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IServiceDiscoveryHandlerInvoker); }
		}

		static Delegate cb_discoveryFinished;
#pragma warning disable 0169
		/// <summary>
		/// Built on the first request and reused afterwards, so each request hands out the same
		/// delegate wrapping n_DiscoveryFinished.
		/// </summary>
		static Delegate GetDiscoveryFinishedHandler ()
		{
			if (cb_discoveryFinished == null)
				cb_discoveryFinished = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DiscoveryFinished);
			return cb_discoveryFinished;
		}

		/// <summary>
		/// Java-to-managed entry point: DoNotTransfer leaves the JNI reference owned by the caller
		/// while the managed peer for native__this is found and its DiscoveryFinished runs.
		/// </summary>
		static void n_DiscoveryFinished (IntPtr jnienv, IntPtr native__this)
		{
			global::Zebra.Printer.Discovery.IServiceDiscoveryHandler __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.IServiceDiscoveryHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DiscoveryFinished ();
		}
#pragma warning restore 0169

		IntPtr id_discoveryFinished;
		public unsafe void DiscoveryFinished ()
		{
			// The ID is cached per instance against its own runtime class, so the lookup by name
			// and the ()V signature happens once per wrapper.
			if (id_discoveryFinished == IntPtr.Zero)
				id_discoveryFinished = JNIEnv.GetMethodID (class_ref, "discoveryFinished", "()V");
			JNIEnv.CallVoidMethod (Handle, id_discoveryFinished);
		}

		static Delegate cb_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_;
#pragma warning disable 0169
		static Delegate GetFoundService_Lcom_zebra_sdk_comm_ConnectionChannel_Handler ()
		{
			if (cb_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_ == null)
				cb_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_FoundService_Lcom_zebra_sdk_comm_ConnectionChannel_);
			return cb_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_;
		}

		static void n_FoundService_Lcom_zebra_sdk_comm_ConnectionChannel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_channel)
		{
			global::Zebra.Printer.Discovery.IServiceDiscoveryHandler __this = global::Java.Lang.Object.GetObject<global::Zebra.Printer.Discovery.IServiceDiscoveryHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The channel is also wrapped without taking ownership, because the reference belongs
			// to the Java caller for the length of the callback.
			global::Zebra.Communications.ConnectionChannel channel = global::Java.Lang.Object.GetObject<global::Zebra.Communications.ConnectionChannel> (native_channel, JniHandleOwnership.DoNotTransfer);
			__this.FoundService (channel);
		}
#pragma warning restore 0169

		IntPtr id_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_;
		public unsafe void FoundService (ConnectionChannel channel)
		{
			if (id_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_ == IntPtr.Zero)
				id_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_ = JNIEnv.GetMethodID (class_ref, "foundService", "(Lcom/zebra/sdk/comm/ConnectionChannel;)V");
			// The channel's JValue carries its Java handle as the single object argument that the
			// (ConnectionChannel)V signature expects.
			JNIEnv.CallVoidMethod (Handle, id_foundService_Lcom_zebra_sdk_comm_ConnectionChannel_, new JValue (channel));
		}
	}
}
