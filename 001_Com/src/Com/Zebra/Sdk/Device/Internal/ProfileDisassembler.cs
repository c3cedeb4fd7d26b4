/*
 * Lets managed code create the Java ProfileDisassembler class and call its one disassemble method.
 * That method takes an input stream and an object implementing IProfileComponentHandler. The
 * managed Disassemble forwards to Java over JNI, and a static callback with a lazily built
 * delegate lets Java reach an override in a managed subclass. The class handle, the constructor ID
 * and the method ID are looked up once and cached in static fields.
 */
using System;
using Android.Runtime;

namespace Com.Zebra.Sdk.Device.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zebra.sdk.device.internal']/class[@name='ProfileDisassembler']"
	[global::Android.Runtime.Register ("com/zebra/sdk/device/internal/ProfileDisassembler", DoNotGenerateAcw=true)]
	public class ProfileDisassembler : global::Java.Lang.Object {

		/// <summary>
		/// Cached class reference, filled on the first read of class_ref and shared by the
		/// constructor and the disassemble lookups.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zebra/sdk/device/internal/ProfileDisassembler", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ProfileDisassembler); }
		}

		protected ProfileDisassembler (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public ProfileDisassembler () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass gets its Java instance from its own type, not from the cached
			// base constructor ID.
			if (GetType () != typeof (ProfileDisassembler)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static Delegate cb_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_;
#pragma warning disable 0169
		static Delegate GetDisassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_Handler ()
		{
			if (cb_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_ == null)
				cb_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_);
			return cb_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_;
		}

		static void n_Disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Zebra.Sdk.Device.Internal.ProfileDisassembler __this = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.ProfileDisassembler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream p0 = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			// The handler handle is resolved to its managed IProfileComponentHandler wrapper, and
			// the stream is wrapped, before the override runs.
			global::Com.Zebra.Sdk.Device.Internal.IProfileComponentHandler p1 = global::Java.Lang.Object.GetObject<global::Com.Zebra.Sdk.Device.Internal.IProfileComponentHandler> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Disassemble (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_;
		[global::Android.Runtime.Register ("disassemble", "(Ljava/io/InputStream;Lcom/zebra/sdk/device/internal/ProfileComponentHandler;)V", "GetDisassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_Handler")]
		public virtual void Disassemble (global::System.IO.Stream p0, global::Com.Zebra.Sdk.Device.Internal.IProfileComponentHandler p1)
		{
			if (id_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_ == IntPtr.Zero)
				id_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_ = JNIEnv.GetMethodID (class_ref, "disassemble", "(Ljava/io/InputStream;Lcom/zebra/sdk/device/internal/ProfileComponentHandler;)V");
			// Only the stream needs a new local reference; the handler already wraps a Java object
			// and goes into the JValue directly, so nothing is deleted for it.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			// A subclass gets a nonvirtual call to this class's Java method, so a base call from a
			// managed override cannot loop back into itself.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_disassemble_Ljava_io_InputStream_Lcom_zebra_sdk_device_internal_ProfileComponentHandler_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disassemble", "(Ljava/io/InputStream;Lcom/zebra/sdk/device/internal/ProfileComponentHandler;)V"), __args);
			JNIEnv.DeleteLocalRef (native_p0);
			// Both arguments are kept alive until Java returns, so neither managed wrapper is
			// collected while the Java call is still running.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

	}
}
